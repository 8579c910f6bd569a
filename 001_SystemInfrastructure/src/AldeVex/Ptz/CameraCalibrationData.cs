/*
 * Holds per-camera calibration data in a form XmlSerializer can write and read: a camera record
 * owns a ViewCalibrationDataCollection, and each view record owns a CalibrationPointCollection and
 * a 3x3 result Matrix. Both record types count as equal when their Guid and name match, and
 * members marked XmlIgnore never reach the XML.
 */
using System;
using System.Xml.Serialization;

using AldeVex.VEW.Client ;

namespace AldeVex.Ptz
{
    [Serializable]
    public class CameraCalibrationData
    {
        private Guid mID;
        private string mCameraName;
        private ViewCalibrationDataCollection mViews;
        private bool mIsAutoCalibrating;
        private Matrix mResolutionMatrix;

        /// <summary>
        /// Not serialized, so after deserialization this is false until the caller sets it.
        /// </summary>
        [XmlIgnore]
        public bool InFileNotInSystem;

        public Guid ID
        {
            get { return mID; }
            set { mID = value; }
        }

        public string CameraName
        {
            get { return mCameraName; }
            set { mCameraName = value; }
        }

        public ViewCalibrationDataCollection Views
        {
            get { return mViews; }
            set { mViews = value; }
        }

        [XmlIgnore]
        public bool IsAutoCalibrating
        {
            get { return mIsAutoCalibrating; }
            set { mIsAutoCalibrating = value; }
        }

        /// <summary>
        /// Also XmlIgnore, so a deserialized record has this null until it is assigned.
        /// </summary>
        [XmlIgnore]
        public Matrix ResolutionMatrix
        {
            get { return mResolutionMatrix; }
            set { mResolutionMatrix = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. Unlike the other constructors, it
        /// leaves mViews null, so Views stays null unless the XML supplies it.
        /// </summary>
        public CameraCalibrationData()
        {
        }

        public CameraCalibrationData(Guid id, string name) : this(id, name, false)
        {
        }
        public CameraCalibrationData(Guid id, string name, bool isAutoCalibrating)
        {
            mCameraName = name;
            mID = id;
            mViews = new ViewCalibrationDataCollection();
            mIsAutoCalibrating = isAutoCalibrating;
        }

        /// <summary>
        /// Only ID and CameraName are compared, so two records with different Views still count as
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            CameraCalibrationData ccd = obj as CameraCalibrationData;
            if ((ccd != null) && (ccd.ID == mID) && (ccd.CameraName == mCameraName))
                return true;
            return false;
        }

        /// <summary>
        /// Hashes the same two fields that Equals compares, so equal records hash alike;
        /// mCameraName must be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return mID.GetHashCode() ^ mCameraName.GetHashCode();
        }
    }

    [Serializable]
    public class ViewCalibrationData
    {
        private Guid mID;
        private string mViewName;
        private CalibrationPointCollection mCalibrationData;
        private Matrix mCalibrationResults;

        [XmlIgnore]
        public bool InFileNotInSystem;

        public Guid ID
        {
            get { return mID; }
            set { mID = value; }
        }

        public string ViewName
        {
            get { return mViewName; }
            set { mViewName = value; }
        }

        public CalibrationPointCollection CalibrationData
        {
            get { return mCalibrationData; }
            set { mCalibrationData = value; }
        }

        public Matrix CalibrationResults
        {
            get { return mCalibrationResults; }
            set { mCalibrationResults = value; }
        }

        /// <summary>
        /// Builds the result from row 0 of each input: pan[0,0..2], tilt[0,0..2] and zoom[0,0..2]
        /// fill array elements 0-2, 3-5 and 6-8, in that order. If any input is null or does not
        /// have exactly 3 columns, CalibrationResults keeps its previous value.
        /// </summary>
        public void SetCalibrationResults(Matrix pan, Matrix tilt, Matrix zoom)
        {
            if ((pan != null) && (pan.Columns == 3) && (tilt != null) && (tilt.Columns == 3) && (zoom != null) && (zoom.Columns == 3))
            {
                double[] trans =
                {
                    pan[0, 0], pan[0, 1], pan[0, 2],
                    tilt[0, 0], tilt[0, 1], tilt[0, 2],
                    zoom[0, 0], zoom[0, 1], zoom[0, 2]
                };
                CalibrationResults = new Matrix(3, 3, trans);
            }
        }

        public ViewCalibrationData()
        {
        }

        /// <summary>
        /// Leaves CalibrationData null.
        /// </summary>
        public ViewCalibrationData(Guid id, string name)
        {
            mViewName = name;
            mID = id;
            CalibrationResults = null;
        }

        public ViewCalibrationData(Guid id, string name, CalibrationPointCollection calib)
        {
            mViewName = name;
            mID = id;
            mCalibrationData = calib;
            CalibrationResults = null;
        }


        /// <summary>
        /// Same rule as the camera record: only ID and ViewName decide equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            ViewCalibrationData vcd = obj as ViewCalibrationData;
            if ((vcd != null) && (vcd.ID == mID) && (vcd.ViewName == mViewName))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return mID.GetHashCode() ^ mViewName.GetHashCode();
        }
    }
}
