using System;
using System.Drawing;
using SensorInfrastructure;
using SystemInfrastructure;
using AldeVex.Framework.Ptz;
using AldeVex.Ptz ;

namespace AldeVex.VEW.CameraManagement
{
    /// <summary>
    /// A delegate to represent a view property change event.
    /// </summary>
    public delegate void ViewStatusEventHandler(ViewStatusProperties viewStatus);

    /// <summary>
    /// Summary description for IVideoSensor.
    /// </summary>
    public interface IVideoSensor
    {
        /// <summary>
        /// Registered event for viewChange notification.
        /// </summary>
        event ViewStatusEventHandler ViewStatusChanged;


        #region properties
        string Id
        {
            get;
        }

        string SensorType
        {
            get;
        }

        string IseName
        {
            get;
        }

        VideoSourceDef VideoSource
        {
            get;
            set;
        }

        CameraProperties Properties
        {
            get;
            set;
        }

        SystemInfrastructure.ParameterModel ParameterModel
        {
            get;
            set;
        }

        #endregion

        #region methods

        SensorInfrastructure.SensorRule[] GetRules();
        void AddRule(SensorInfrastructure.SensorRule rule);
        void RemoveRule(SensorInfrastructure.SensorRule rule);
        void RemoveRule(Guid ruleId);
        void RemoveAllRules();

        void AddView(ViewProperties viewProp);
        void RemoveView(ViewProperties viewProp);
        void RemoveView(Guid viewId);
        /// <summary>
        /// The overloads taking a ViewProperties and taking a Guid identify the same view two ways.
        /// </summary>
        void ForceToView(ViewProperties viewProp);
        void ForceToView(Guid viewId);
        void RemoveAllViews();

        void Suspend();
        void Resume();
        void Shutdown();

        /// <summary>
        /// Each snapshot comes both as a ComponentSnapShot and as a Bitmap image.
        /// </summary>
        global::Util.ComponentSnapShot GetCameraSnapshot();
        global::Util.ComponentSnapShot GetViewSnapshot(ViewProperties viewProp);
        global::Util.ComponentSnapShot GetViewSnapshot(Guid viewId);
        Bitmap GetCameraSnapshotImage();
        Bitmap GetViewSnapshotImage(ViewProperties viewProp);
        Bitmap GetViewSnapshotImage(Guid viewId);

        /// <summary>
        /// Returns the camera's combined engine and view status.
        /// </summary>
        SystemStatus GetCameraStatus();

        /// <summary>
        /// Replaces the stored properties of a view.
        /// </summary>
        void UpdateViewProperties(ViewProperties view);

        /// <summary>
        /// Accepts a PtzCommand for the sensor.  Function assumes that the PtzCommand is of
        /// type CalibratedAbsolutePtzCommand.
        /// </summary>
        /// <param name="p">Pan-Tilt-Zoom command.</param>
        PtzCommand DirectPtzCommand(PtzCommand p);

        /// <summary>
        /// Pan-Tilt-Zoom calibration data for the camera.  This is set at configuration,
        /// so that the sensor can obtain it.
        /// </summary>
        CameraCalibrationDataCollection PtzCalibration
        {
            get;
            set;
        }

        string PanTiltZoomSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Records a type name with the sensor.
        /// </summary>
        void RegisterType(string type);
        #endregion

    }
}
