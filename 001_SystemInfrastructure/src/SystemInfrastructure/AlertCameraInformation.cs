/*
 * Carries descriptive fields for one camera and its view, filled field by field or through the
 * six-argument constructor, and flattens them into one comma-separated line.
 */
using System;

namespace SystemInfrastructure
{
	public class AlertCameraInformation
	{
		public string CameraName;
		public string CameraDescription;
		public string CameraLocation;
		public string CameraID;
		public string CameraSubtype;
		public ViewProperties ViewProperties;

		public AlertCameraInformation()
		{
		}

		public AlertCameraInformation(
			string cameraName, string cameraID, 
			string cameraDescription, string cameraLocation, 
			string cameraSubtype, ViewProperties view)
		{
			CameraName = cameraName;
			CameraDescription = cameraDescription;
			CameraLocation = cameraLocation;
			CameraID = cameraID;
			CameraSubtype = cameraSubtype;
			ViewProperties = view;
		}

		/// <summary>
		/// Joins the fields in a fixed order: description, ID, location, name, subtype, view.
		/// ViewProperties must be non-null or this throws.
		/// </summary>
		public override string ToString()
		{
			string[] s = {
							 CameraDescription,
							 CameraID,
							 CameraLocation,
							 CameraName,
							 CameraSubtype,
							 ViewProperties.ToString()
						 };
			return String.Join(", ", s);
		}
	}
}
