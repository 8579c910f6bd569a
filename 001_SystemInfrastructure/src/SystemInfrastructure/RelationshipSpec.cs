/*
 * Value types that pair a temporal or spatial relationship label with its parameter, plus two
 * polygon classes that keep integer or float points in an ArrayList. The polygons hand out their
 * points only as fresh arrays, compare point by point in order, and hash on the point count so
 * that equal polygons hash alike. Their == operators test the left operand for null through object
 * casts before calling Equals, so a null on either side gives a defined result.
 */
using System;
using System.Drawing;

namespace SystemInfrastructure
{
	public struct TemporalRelationship
	{
		private TemporalRelationshipLabel mLabel;
		private TimeSpan mTimeSpan;

		public TemporalRelationship(TemporalRelationshipLabel label, TimeSpan timeSpan)
		{
			mLabel = label;
			mTimeSpan = timeSpan;
		}

		public TemporalRelationshipLabel Label
		{
			get
			{
				return mLabel;
			}
		}

		public TimeSpan TimeSpan
		{
			get
			{
				return mTimeSpan;
			}
		}
	}

	public struct SpatialRelationship
	{
		private SpatialRelationshipLabel mLabel;
		private double mThreshold;

		/// <summary>
		/// Only ANY may be built without a threshold, which is then 0.0; every other label throws
		/// here and needs the two-argument constructor.
		/// </summary>
		public SpatialRelationship(SpatialRelationshipLabel label)
		{
            switch (label)
			{
				case SpatialRelationshipLabel.ANY: 
				{
					mLabel = label;
					mThreshold = 0.0;
				}break;
				default: 
				{
					throw new Exception("Specified SpatialRelationshipLabel requires a distance/ratio threshold");
				}
			}
		}

		/// <summary>
		/// No check ties label to threshold; any label is accepted with any value.
		/// </summary>
		public SpatialRelationship(SpatialRelationshipLabel label, double threshold)
		{
			mLabel = label;
			mThreshold = threshold;
		}

		public SpatialRelationshipLabel Label
		{
			get
			{
				return mLabel;
			}
		}

		public double Threshold
		{
			get
			{
				return mThreshold;
			}
		}
	}

	///<summary> A list of points which define a polygon.
	/// </summary>
	public class Polygon
	{
		public Point[] Points
		{
			get
			{
				// Copies the list into a new array on each access, so Equals and GetHashCode
				// rebuild an array every time they read Points.
				return mPoints.ToArray(typeof(Point)) as Point[];
			}
			set
			{
				mPoints.Clear();
				mPoints.AddRange(value);
			}
		}


		private System.Collections.ArrayList mPoints = new System.Collections.ArrayList();

		public Polygon()
		{
		}

		public Polygon(System.Collections.ArrayList points)
		{
			// Each element is unboxed as Point; an element of another type throws
			// InvalidCastException partway through the loop.
			foreach (Point point in points)
			{
				mPoints.Add(point);
			}
		}

		public void AddPoint(Point point)
		{
			mPoints.Add(point);
		}

		public Polygon(params Point[] points)
		{
			// Replaces the list made by the field initializer with a fresh one before adding the
			// points.
			mPoints = new System.Collections.ArrayList();
			mPoints.AddRange(points);
		}

		public override string ToString()
		{
			string ret = "Polygon: ";
			foreach (Point p in mPoints)
			{
				ret = ret + p.ToString() + ", ";
			}
			return ret;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			Polygon poly = obj as Polygon;
			if (poly == null)
			{
				return false;
			}
			if (poly.Points.Length != this.Points.Length)
			{
				return false;
			}
			for (int i=0; i<this.Points.Length; i++)
			{
				if (this.Points[i] != poly.Points[i])
				{
					return false;
				}
			}
			return true;
		}

		public static bool operator ==(Polygon p1, Polygon p2)
		{
			// The object casts keep this operator from calling itself; a null right operand
			// reaches Equals, which returns false.
			if ((object)p1 == null)
				return (object)p2 == null;

			return p1.Equals(p2);
		}
		public static bool operator !=(Polygon p1, Polygon p2)
		{
			if ((object)p1 == null)
				return (object)p2 != null;

			return !p1.Equals(p2);
		}

		public override int GetHashCode()
		{
			return this.Points.Length;
		}
	}


	///<summary> A list of points which define a polygon.
	/// </summary>
	public class PolygonF
	{
		public PointF[] Points
		{
			get
			{
				return mPoints.ToArray(typeof(PointF)) as PointF[];
			}
			set
			{
				mPoints.Clear();
				mPoints.AddRange(value);
			}
		}


		private System.Collections.ArrayList mPoints = new System.Collections.ArrayList();

		public PolygonF()
		{
		}

		public PolygonF(System.Collections.ArrayList points)
		{
			foreach (PointF point in points)
			{
				mPoints.Add(point);
			}
		}

		/// <summary>
		/// Corners run clockwise in screen coordinates from (X, Y): for X=1, Y=2, Width=3, Height=4
		/// the points are (1,2), (4,2), (4,6), (1,6).
		/// </summary>
		public PolygonF(RectangleF rect)
		{
			mPoints.Add(new PointF(rect.X, rect.Y));
			mPoints.Add(new PointF(rect.X+rect.Width, rect.Y));
			mPoints.Add(new PointF(rect.X+rect.Width, rect.Y+rect.Height));
			mPoints.Add(new PointF(rect.X, rect.Y+rect.Height));
		}

		public void AddPoint(PointF point)
		{
			mPoints.Add(point);
		}

		public PolygonF(params PointF[] points)
		{
			mPoints = new System.Collections.ArrayList();
			mPoints.AddRange(points);
		}

		/// <summary>
		/// Same copy as the Points getter, returned as a new array.
		/// </summary>
		public PointF[] ToArray()
		{
			return (PointF[]) mPoints.ToArray(typeof(PointF));
		}

		public override string ToString()
		{
			string ret = "PolygonF: ";
			foreach (PointF p in mPoints)
			{
				ret = ret + p.ToString() + ", ";
			}
			return ret;
		}
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			PolygonF poly = obj as PolygonF;
			if (poly == null)
			{
				return false;
			}
			if (poly.Points.Length != this.Points.Length)
			{
				return false;
			}
			// PointF comparison is exact on the float X and Y, so points that differ only by
			// rounding make the polygons unequal.
			for (int i=0; i<this.Points.Length; i++)
			{
				if (this.Points[i] != poly.Points[i])
				{
					return false;
				}
			}
			return true;
		}

		public static bool operator ==(PolygonF p1, PolygonF p2)
		{
			if ((object)p1 == null)
				return (object)p2 == null;

			return p1.Equals(p2);
		}
		public static bool operator !=(PolygonF p1, PolygonF p2)
		{
			if ((object)p1 == null)
				return (object)p2 != null;

			return !p1.Equals(p2);
		}

		public override int GetHashCode()
		{
			return this.Points.Length;
		}
	}
}
