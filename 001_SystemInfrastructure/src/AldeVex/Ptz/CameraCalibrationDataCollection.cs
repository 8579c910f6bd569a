using System;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using AldeVex.VEW.Client;

namespace AldeVex.Ptz
{
	/// <summary>
	/// List of CameraCalibrationData
	/// </summary>
	public class CameraCalibrationDataCollection : System.Collections.CollectionBase
    {
        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CameraCalibrationDataCollection()
		{
		}
        #endregion constructors

        #region override collectionbase
		/// <summary>
		/// Copies the entire Collection to a compatible one-dimensional Array,
		/// starting at the specified index of the target array.
		/// </summary>
		/// <param name="target">The one-dimensional Array that is the destination of the elements copied from Collection.
		/// The Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public virtual void CopyTo(System.Array target, int index)
		{			
			List.CopyTo(target, index);
		}		
		#endregion override collectionbase

        #region helper methods

        /// <summary>
        /// Get the cameraCalibrationData instance from the GUID of a camera
        /// </summary>
        /// <param name="cam">The GUID of the camera</param>
        /// <returns>A reference to the instance if it exists, otherwise return null</returns>
        public CameraCalibrationData GetCameraByGuid(Guid cam)
        {
            // Linear scan; with duplicate ids the earliest entry in list order is returned.
            foreach (CameraCalibrationData v in this.List)
            {
                if (v.ID == cam)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the cameraCalibrationData instance from entering the name of a camera
        /// </summary>
        /// <param name="cam">The name of a camera</param>
        /// <returns>A reference to the instance if it exists, otherwise return null</returns>
        public CameraCalibrationData GetCameraByName(String cam)
        {
            foreach (CameraCalibrationData v in this.List)
            {
                // Ordinal string comparison, so the match is case-sensitive; a null name matches
                // only a camera whose CameraName is null.
                if (v.CameraName == cam)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the camera name from the GUID of a camera
        /// </summary>
        /// <param name="cam">The GUID of the camera</param>
        /// <returns>The name of the camera, if it exists, otherwise return empty String</returns>
        public String GetCameraName(Guid cam)
        {
            CameraCalibrationData cCalibData = GetCameraByGuid(cam);
            if (cCalibData == null)
            {
                // An empty string stands for "not found" here, so a camera whose name is empty
                // cannot be told apart from a missing camera.
                return (String.Empty);
            }
            return (cCalibData.CameraName);
        }

        /// <summary>
        /// Get the camera name from the viewGUID of a camera
        /// </summary>
        /// <param name="view">The GUID of the view</param>
        /// <returns>The name of the camera holding the view, if it exists, otherwise return empty String</returns>
        public String GetCameraNameByViewGuid(Guid view)
        {
            // The first camera in list order that holds the view wins; if two cameras share a view
            // guid, the later one is never reported.
            foreach (CameraCalibrationData v in this.List)
            {
                if (v.Views.GetViewByGuid(view) != null)
                {
                    return (v.CameraName);
                }
            }
            return (String.Empty);
        }

        /// <summary>
        /// Get the view name from entering the GUID of the view and camera
        /// </summary>
        /// <param name="cam">The GUID of the camera</param>
        /// <param name="view">The GUID of the view</param>
        /// <returns>The name of the view, if it exists, otherwise return empty String</returns>
        public String GetViewName(Guid cam, Guid view)
        {
            CameraCalibrationData cCalibData = GetCameraByGuid(cam);
            if (cCalibData == null)
            {
                return (String.Empty);
            }
            ViewCalibrationData viewCalibData = cCalibData.Views.GetViewByGuid(view);
            if (viewCalibData == null)
            {
                return (String.Empty);
            }
            return (viewCalibData.ViewName);
        }

        /// <summary>
        /// Get the view name from the viewGUID of a camera
        /// </summary>
        /// <param name="view">The GUID of the view</param>
        /// <returns>The name of the view, if it exists, otherwise return empty String</returns>
        public String GetViewNameByViewGuid(Guid view)
        {
            ViewCalibrationData viewCalibData = null;

            // Searches across all cameras without a camera guid; the first match in list order is
            // returned.
            foreach (CameraCalibrationData v in this.List)
            {
                viewCalibData = v.Views.GetViewByGuid(view);
                if (viewCalibData != null)
                {
                    return (viewCalibData.ViewName);
                }
            }
            return (String.Empty);
        }

        /// <summary>
        /// Get the calibration results (3x3 matrix) from the view
        /// </summary>
        /// <param name="cam">The GUID of the camera</param>
        /// <param name="view">The GUID of the view</param>
        /// <returns>The 3x3 results matrix, if it exists, otherwise return null</returns>
        public Matrix GetCalibrationResults(Guid cam, Guid view)
        {
            CameraCalibrationData camData = GetCameraByGuid(cam);

            // Invalid camera, return NULL
            if (camData == null)
            {
                return (null);
            }
            // Automatic calibration camera, ignores the view
            else if (camData.IsAutoCalibrating)
            {
                return (camData.ResolutionMatrix);
            }
            else
            {
                ViewCalibrationData viewData = camData.Views.GetViewByGuid(view);
                if (viewData == null)
                {
                    return (null);
                }
                else
                {
                    return (viewData.CalibrationResults);
                }
            }
        }

        /// <summary>
        /// Provide the indication of the view has the calibration results
        /// </summary>
        /// <param name="cam">The GUID of the camera</param>
        /// <param name="view">The GUID of the view</param>
        /// <returns>True if the view has the results, otherwise returns false</returns>
        public Boolean IsCameraViewCalibrated(Guid cam, Guid view)
        {
            CameraCalibrationData camData = GetCameraByGuid(cam);

            if (camData == null)
            {
                return (false);
            }
            else if (camData.IsAutoCalibrating)
            {
                // Automatic calibration cameras don't need to check whether each view is calibrated or not
                // the result matrix is the same for all of the views
                return (true);
            }
            else
            {
                ViewCalibrationData viewData = camData.Views.GetViewByGuid(view);
                if (viewData == null)
                {
                    return (false);
                }
                Matrix CalibrationResults = viewData.CalibrationResults;
                // A results matrix of any shape other than 3 rows by 3 columns counts as not
                // calibrated, even though GetCalibrationResults would still return it.
                if ((CalibrationResults != null) &&
                    (CalibrationResults.Columns == 3) &&
                    (CalibrationResults.Rows == 3))
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
        }

        #endregion helper methods

        #region list operations
        /// <summary>
        /// This Item property is provided to allow typesafe access to the CameraCalibrationData.  The C# compiler
        /// will generate compilation errors if foreign objects are attempted to be added or assigned.
        /// </summary>
        public CameraCalibrationData this[int index] 
		{
			get 
			{		
				return (CameraCalibrationData)(List[index]);
			}
			set 
			{	
				List[index] = value;
			}
		}
		
		/// <summary>
		/// Add a CameraCalibrationData to the list, replacing an identical
        /// CameraCalibrationData if an identical one already exists
		/// </summary>
		/// <param name="value">The CameraCalibrationData to add</param>
		public virtual void Add(CameraCalibrationData value) 
		{
			int i = -1;
			// Equality is decided by CameraCalibrationData.Equals, not by reference. A matching
			// entry is removed and the new one is appended at the end, so a replace moves the item
			// to the last position rather than keeping its index.
			if (-1 != (i = IndexOf(value)))
			{
				List.RemoveAt(i);
			}
			List.Add(value);
		}
		
		/// <summary>
		/// Determine whether a CameraCalibrationData is in the collection
		/// </summary>
		/// <param name="pt">The CameraCalibrationData to look for</param>
		/// <returns>True if it is in the collection, otherwise false</returns>
		public virtual bool Contains(CameraCalibrationData pt)
		{
            // Uses Equals just like IndexOf, so this gives the same answer as IndexOf(pt) != -1.
            foreach (CameraCalibrationData o in this.List)
            {
                if (o.Equals(pt))
                {
                    return (true);
                }
            }
            return (false);
		}
		
		/// <summary>
		/// Get the index of a CameraCalibrationData
		/// </summary>
		/// <param name="pt">The CameraCalibrationData to look for</param>
		/// <returns>The index if it is in the collection, otherwise -1</returns>
		public virtual int IndexOf(CameraCalibrationData pt)
		{					
			for(int i=0;i<List.Count;i++)
				if (((CameraCalibrationData)List[i]).Equals(pt))
					return i;
			return -1;
		}

		/// <summary>
		/// Insert a CameraCalibrationData at a particular index location.
		/// </summary>
		/// <param name="index">The index location</param>
		/// <param name="pt">The CameraCalibrationData to insert</param>
		public virtual void Insert(int index, CameraCalibrationData pt)
		{
			// Unlike Add, Insert does not remove an Equal entry, so duplicates can be created this
			// way.
			List.Insert(index, pt);
		}

		/// <summary>
		/// Remove a CameraCalibrationData
		/// </summary>
		/// <param name="pt">The CameraCalibrationData to remove</param>
		public virtual void Remove(CameraCalibrationData pt)
		{
			// CollectionBase.Remove throws ArgumentException when the item is not present.
			List.Remove(pt);
		}
        #endregion

        /// <summary>
        /// Add the calibration results (Matrix) to their appropriate camera and view
        /// </summary>
        public void AddCalibrationResultsFromPointCollection()
        {
            foreach(CameraCalibrationData camera in this.List)
            {
                foreach(ViewCalibrationData view in camera.Views)
                {
                    // Views with no collected points are skipped and keep whatever results they
                    // already hold.
                    if (view.CalibrationData != null && view.CalibrationData.Count > 0)
                    {
                        view.SetCalibrationResults(view.CalibrationData.Pan, view.CalibrationData.Tilt,
                            view.CalibrationData.Zoom);
                    }
                }
            }
        }

        /// <summary>
        /// Save a list of CameraCalibrationData to XML file specified with the filename
        /// </summary>
        /// <param name="file_name">The XML file name to be written and saved</param>
        /// <param name="over_write">Indicate if the file is to be overwritten if it already exists</param>
        /// <returns>True if the file was written, otherwise false</returns>
        public bool Save(string file_name, bool over_write)
        {
            // The results are recomputed from the collected points before serializing, so a save
            // also changes the in-memory views: every view with at least one point gets its
            // CalibrationResults overwritten.
            AddCalibrationResultsFromPointCollection();
            try
            {
                
                XmlSerializer serial = new XmlSerializer(typeof(CameraCalibrationDataCollection));
                // over_write false refuses to replace an existing file; true truncates it. Any
                // exception from the writer or serializer is swallowed and reported only as false.
                if (!over_write && File.Exists(file_name))
                    return false;
                StreamWriter objStreamWriter = new StreamWriter(file_name, false);
                serial.Serialize(objStreamWriter, this);
                objStreamWriter.Close();

                return true;
            }
            catch 
            {                
                return false;
            }
        }		

		/// <summary>
		/// Restore a list of CameraCalibrationData objects from XML associated with a file name.
		/// </summary>
		/// <param name="file_name">name of the XML specified as the file name</param>
		/// <returns>True if the file was read, otherwise false</returns>
		public bool Load(string file_name)
		{
			try
			{
				// The collection is emptied before the file is opened, so a missing file or bad
				// XML leaves this collection empty and returns false; the previous contents are
				// not kept.
				Clear();
                CameraCalibrationDataCollection mList;
				XmlSerializer serial = new XmlSerializer(typeof(CameraCalibrationDataCollection));
				StreamReader objStreamReader = new StreamReader(file_name);             
				mList = (CameraCalibrationDataCollection)serial.Deserialize(objStreamReader);
				objStreamReader.Close();
                System.Collections.IEnumerator myEnumerator = mList.GetEnumerator();
                while (myEnumerator.MoveNext())
                    this.Add((CameraCalibrationData)myEnumerator.Current);
				return true;
			}
			catch 
			{
                return false;
            }
		}

		/// <summary>
        /// Write a list of CameraCalibrationData to an XML string
		/// </summary>
		/// <returns>The XML string</returns>
		public string WriteXMLString()
		{            
            // As in Save, this recomputes and overwrites the results of every view that has
            // collected points before the XML is produced, so writing a string changes the
            // in-memory views.
            AddCalibrationResultsFromPointCollection();
			XmlSerializer serial = new XmlSerializer(typeof(CameraCalibrationDataCollection));
			StringWriter objStreamWriter = new StringWriter();
			// Lines are separated with "\n" instead of the platform default, so the string is the
			// same on every platform.
			objStreamWriter.NewLine = "\n";
			serial.Serialize(objStreamWriter, this);
			objStreamWriter.Close();
			return objStreamWriter.ToString();
		}

		/// <summary>
        /// Restore a List of CameraCalibrationData objects from XML string.
		/// </summary>
		/// <param name="SettingsXML">The XML string</param>
		public void ReadXMLString(string SettingsXML)
		{
			// The collection is cleared first and no exception is caught, so malformed XML throws
			// and leaves this collection empty.
			Clear();
            CameraCalibrationDataCollection mList;
			XmlSerializer serial = new XmlSerializer(typeof(CameraCalibrationDataCollection));
			StringReader objStreamReader = new StringReader(SettingsXML);
			mList = (CameraCalibrationDataCollection)serial.Deserialize(objStreamReader);
			objStreamReader.Close();

            System.Collections.IEnumerator myEnumerator = mList.GetEnumerator();

			while (myEnumerator.MoveNext())
				this.Add((CameraCalibrationData)myEnumerator.Current);			
		}
	}

    /// <summary>
    /// Holds the subcollection of viewCalibrationData instances
    /// </summary>
    [Serializable()]
    public class ViewCalibrationDataCollection : System.Collections.CollectionBase
    {
        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewCalibrationDataCollection()
        {
        }      
        #endregion constructors

        #region override collectionbase
        /// <summary>
        /// Copies the entire Collection to a compatible one-dimensional Array,
        /// starting at the specified index of the target array.
        /// </summary>
        /// <param name="target">The one-dimensional Array that is the destination of the elements copied from Collection.
        /// The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public virtual void CopyTo(System.Array target, int index)
        {
            List.CopyTo(target, index);
        }
        #endregion override collectionbase

        #region list operations
        /// <summary>
        /// This Item property is provided to allow typesafe access to the ViewCalibrationData.  The C# compiler
        /// will generate compilation errors if foreign objects are attempted to be added or assigned.
        /// </summary>
        public ViewCalibrationData this[int index]
        {
            get
            {
                return (ViewCalibrationData)(List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Add a ViewCalibrationData to the list, replacing an identical ViewCalibrationData
        /// if an identical one already exists
        /// </summary>
        /// <param name="value">The ViewCalibrationData to add</param>
        public virtual void Add(ViewCalibrationData value)
        {
            int i = -1;
            // Same replace rule as the camera collection: an Equal view is removed and the new
            // value is appended, so its index changes.
            if (-1 != (i = IndexOf(value)))
            {
                List.RemoveAt(i);
            }
            List.Add(value);
        }

        /// <summary>
        /// Determine whether a ViewCalibrationData is in the collection
        /// </summary>
        /// <param name="pt">The ViewCalibrationData to look for</param>
        /// <returns>True if it is in the collection, otherwise false</returns>
        public virtual bool Contains(ViewCalibrationData pt)
        {
            foreach (ViewCalibrationData o in this.List)
            {
                if (o.Equals(pt))
                {
                    return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Get the index of a ViewCalibrationData
        /// </summary>
        /// <param name="pt">The ViewCalibrationData to look for</param>
        /// <returns>The index if it is in the collection, otherwise -1</returns>
        public virtual int IndexOf(ViewCalibrationData pt)
        {
            for (int i = 0; i < List.Count; i++)
                if (((ViewCalibrationData)List[i]).Equals(pt))
                    return i;
            return -1;
        }

        /// <summary>
        /// Insert a ViewCalibrationData at a particular index location.
        /// </summary>
        /// <param name="index">The index location</param>
        /// <param name="pt">The ViewCalibrationData to insert</param>
        public virtual void Insert(int index, ViewCalibrationData pt)
        {
            // Unlike Add, no duplicate check is made, so Equal views can coexist after an Insert.
            List.Insert(index, pt);
        }

        /// <summary>
        /// Remove a ViewCalibrationData
        /// </summary>
        /// <param name="pt">The ViewCalibrationData to remove</param>
        public virtual void Remove(ViewCalibrationData pt)
        {
            List.Remove(pt);
        }

        #endregion
        /// <summary>
        /// Get the instance of viewCalibrationData given the View GUID
        /// </summary>
        /// <param name="view">GUID of the View</param>
        /// <returns>A reference to a viewCalibrationData instance if it exists, otherwise returns null</returns>
        public ViewCalibrationData GetViewByGuid(Guid view)
        {
            foreach (ViewCalibrationData v in this.List)
            {
                // The first view in list order with this id is returned; null when the list is
                // empty or nothing matches.
                if (v.ID == view)
                {
                    return (v);
                }
            }
            return (null);
        }
    }
}
