/*
 * Defines the virtual object specification hierarchy, with the abstract base registering its
 * subclasses for XmlSerializer. Area-of-interest kinds share a polygon and a flag that tells
 * whether the polygon is in image-plane coordinates. The full-frame kind fixes the polygon to the
 * frame corners, the image-plane kind adds an overlap setting, and the ground-plane kind adds a
 * height above ground. Equality for all area kinds is decided in the shared base, on the polygon
 * and the flag only.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	[XmlInclude(typeof(GroundPlaneAreaOfInterestSpecification)),
	 XmlInclude(typeof(AreaOfInterestSpecification)),
	 XmlInclude(typeof(ImagePlaneAreaOfInterestSpecification)),
	 XmlInclude(typeof(FullFrameAreaOfInterestSpecification)),
	 XmlInclude(typeof(TripwireSpecification)),
	 XmlInclude(typeof(NormalSpeedSpecification)),
	 XmlInclude(typeof(NormalWidthSpecification))]
	public abstract class VirtualObjectSpecification
	{
	}

	public abstract class AreaOfInterestSpecification : VirtualObjectSpecification
	{
		/// <summary>
		/// Set directly by subclass constructors; the parameterless image-plane and ground-plane
		/// constructors leave it null.
		/// </summary>
		protected PolygonF mPolygon;
		protected bool mIsDefinedInImagePlane;

		public PolygonF Polygon
		{
			get 
			{
				return mPolygon;	
			}
			set
			{
				mPolygon = value;
			}
		}
		public bool IsDefinedInImagePlane
		{
			get
			{
				return mIsDefinedInImagePlane;
			}
			set
			{
				mIsDefinedInImagePlane = value;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			AreaOfInterestSpecification areaSpec = obj as AreaOfInterestSpecification;
			if (areaSpec == null)
			{
				return false;
			}
			// PolygonF's != handles nulls and compares points in order, so two separately built
			// polygons with the same points count as equal.
			if (areaSpec.mPolygon != this.mPolygon)
			{
				return false;
			}
			if (areaSpec.mIsDefinedInImagePlane != this.mIsDefinedInImagePlane)
			{
				return false;
			}
			// Fields added by subclasses, overlap and height, take no part, and no subclass here
			// overrides Equals.
			return true;
		}

		/// <summary>
		/// Needs a non-null polygon; equal polygons have the same point count, so equal areas hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return this.mPolygon.Points.Length;
		}
	}

	public class FullFrameAreaOfInterestSpecification : AreaOfInterestSpecification
	{
		public FullFrameAreaOfInterestSpecification()
		{
			// Corners go upper-left, upper-right, lower-right, lower-left.
			this.mPolygon = new PolygonF(FrameCoordinates.UpperLeft,
													 FrameCoordinates.UpperRight,
													 FrameCoordinates.LowerRight,
													 FrameCoordinates.LowerLeft);
			this.mIsDefinedInImagePlane = false;
		}

		public override string ToString()
		{
			string s = "FullFrameAreaOfInterestSpecification ";
			s += this.mPolygon.ToString() + "\n";
			return s;
		}
	}

	public class ImagePlaneAreaOfInterestSpecification : AreaOfInterestSpecification
	{
		private AoiOverlap mOverlap;


		public ImagePlaneAreaOfInterestSpecification()
		{
		}

		public AoiOverlap Overlap
		{
			get 
			{
				return mOverlap;	
			}
			set
			{
				mOverlap = value;
			}
		}

		public ImagePlaneAreaOfInterestSpecification(AoiOverlap overlap, PolygonF polygon)
		{
			mOverlap = overlap;
			// Stores the caller's polygon by reference, so later AddPoint calls on it change this
			// area too.
			this.mPolygon = polygon;
			mIsDefinedInImagePlane = true;
		}

		public ImagePlaneAreaOfInterestSpecification(AoiOverlap overlap, params PointF[] pointList)
		{
			mOverlap = overlap;
			// Copies the points into a new PolygonF that only this object holds.
			this.mPolygon = new PolygonF(pointList);
			mIsDefinedInImagePlane = true;
		}

		public override string ToString()
		{
			string s = "ImagePlaneAreaOfInterestSpecification ";
			s += this.mPolygon.ToString() + "\n";
			// The overlap goes on its own line after the polygon.
			s += this.mOverlap.ToString() + "\n";
			return s;
		}

	}

	public class GroundPlaneAreaOfInterestSpecification : AreaOfInterestSpecification
	{
		/// <summary>
		/// Height above ground, 0 unless a height constructor or the property sets it.
		/// </summary>
		private float mHeight = 0;

		public GroundPlaneAreaOfInterestSpecification()
		{
		}

		public float HeightAboveGround
		{
			get
			{
				return mHeight;
			}
			set
			{
				mHeight = value;
			}
		}

		public GroundPlaneAreaOfInterestSpecification(PolygonF polygon)
		{
			this.mPolygon = polygon;
			mIsDefinedInImagePlane = false;
			mHeight = 0;
		}

		public GroundPlaneAreaOfInterestSpecification(params PointF[] pointList)
		{
			this.mPolygon = new PolygonF(pointList);
			mIsDefinedInImagePlane = false;
			mHeight = 0;
		}

		public GroundPlaneAreaOfInterestSpecification(float height, PolygonF polygon)
		{
			this.mPolygon = polygon;
			mIsDefinedInImagePlane = false;
			mHeight = height;
		}

		public GroundPlaneAreaOfInterestSpecification(float height, params PointF[] pointList)
		{
			this.mPolygon = new PolygonF(pointList);
			mIsDefinedInImagePlane = false;
			mHeight = height;
		}

		public override string ToString()
		{
			string s = "GroundPlaneAreaOfInterestSpecification ";
			s += this.mPolygon.ToString() + "Height: " + this.mHeight.ToString() + "\n";
			return s;
		}

	}
}
