using System.Text;

namespace AldeVex.Ptz
{
	/// <summary>
	/// A calibration point represents a place (X,Y) and the corresponding
	/// value of Pan, Tilt, and Zoom that make the camera point at the place.
	/// </summary>
	public class CalibrationPoint 
	{
		private bool mActive;
		private double mError;
		private double mX, mY;
		private double mPan, mTilt, mZoom;
		/// <summary>
		/// -1 means no display label has been given yet.
		/// </summary>
		private int mDisplayLabel = -1;
		/// <summary>
		/// The zoom test counts as passed until a result is set.
		/// </summary>
		private bool mGoodTestZoom = true;

		/// <summary>
		/// Default constructor for creating a calibration point.
		/// </summary>
		public CalibrationPoint() { }

		/// <summary>
		/// Constructor which takes an (X,Y) location.
		/// </summary>
		/// <param name="x">X from 0.0 to 1.0</param>
		/// <param name="y">Y from 0.0 to 1.0</param>
		public CalibrationPoint(double x, double y) 
		{
			// Only this constructor marks the point active. The default constructor, used by
			// AddNew, leaves it inactive with every value at zero.
			mX = x; mY = y;
			mPan = mTilt = mZoom = 0.0;
			mActive = true;
		}

		/// <summary>
		/// Property to store the identity of the calibration point number
		/// in a collection.  
		/// </summary>
		public int UiLabel
		{
			get { return mDisplayLabel; }
			set { mDisplayLabel=value; }
		}

		public bool Active { get { return mActive; } set { mActive = value; } }
		public double Error { get { return mError; } set { mError = value; } }

		/// <summary>
		/// Normalized position for X, relative to 0.0 for leftmost and 1.0
		/// for rightmost edges of the view.  Use AldeVex.Geometry.Resolution
		/// to convert this number to an absolute position in pixels.
		/// </summary>
		public double X { get { return mX; } set { mX = value; } }

		/// <summary>
		/// Normalized position for Y, relative to 0.0 for topmost and 1.0
		/// for bottommost edges of the view.  Use AldeVex.Geometry.Resolution
		/// to convert this number to an absolute position in pixels.
		/// </summary>
		public double Y { get { return mY; } set { mY = value; } }

		/// <summary>
		/// Pan set at the location click for this point.
		/// </summary>
		public double Pan { get { return mPan; } set { mPan = value; } }

		/// <summary>
		/// Tilt set at the location click for this point.
		/// </summary>
		public double Tilt { get { return mTilt; } set { mTilt = value; } }

		/// <summary>
		/// Zoom set at the location click for this point.
		/// </summary>
		public double Zoom { get { return mZoom; } set { mZoom = value; } }

		/// <summary>
		/// Result of the zoom test at this calibration point.
		/// The test is passed with the zoom location was correct, 
		/// and failed if not.
		/// </summary>
		public bool ZoomTestResults 
		{
			get { return mGoodTestZoom; }
			set { mGoodTestZoom = value; }
		}

		/// <summary>
		/// X and Y print at full precision; pan, tilt and zoom print with two decimals.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("X:{0} Y:{1}  P:{2:F2}  T:{3:F2}  Z:{4:F2}  {5}",
				X,Y,Pan,Tilt,Zoom,Active);
			return sb.ToString();
		}
	}
}
