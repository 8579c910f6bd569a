using System.Collections;
using System;
using System.Drawing;
using System.Xml.Serialization;

using SystemInfrastructure.Util;

namespace SystemInfrastructure
{
	/// <summary>
	/// Defines a min size change specification
	/// </summary>
	public class MinSizeTargetSpecification : TargetSpecification
	{
		public RectangleF FarRectangle = RectangleF.Empty;
		public RectangleF NearRectangle = RectangleF.Empty;
		public MinSizeTargetSpecification ()
		{
		}
		public MinSizeTargetSpecification (RectangleF farRectangle, RectangleF nearRectangle)
		{
			FarRectangle = farRectangle;
			NearRectangle = nearRectangle;
		}
		public override string ToString ()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(GetType().Name);
			builder.AppendFormat("(FarRectangle={0},NearRectangle={1})",FarRectangle,NearRectangle);

			return builder.ToString ();
		}
	}

	/// <summary>
	/// Defines a maximum size change specification
	/// </summary>
	public class MaxSizeChangeTargetSpecification : TargetSpecification
	{
		public double ChangeRatio = 0;
		public MaxSizeChangeTargetSpecification ()
		{
		}
		public MaxSizeChangeTargetSpecification (double changeRatio)
		{
			ChangeRatio = changeRatio;
		}
		public override string ToString ()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(GetType().Name);
			builder.AppendFormat("(ChangeRatio={0})",ChangeRatio);
			return builder.ToString ();
		}
	}

	/// <summary>
	/// Defines a salience spec
	/// </summary>
	public class SalienceTargetSpecification : TargetSpecification
	{
		public SalienceTargetSpecification ()
		{
		}
		public override string ToString ()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(GetType().Name);
			return builder.ToString ();
		}
	}

	/// <summary>
	/// Defines a Longevity spec
	/// </summary>
	public class LongevityTargetSpecification : TargetSpecification
	{
		/// <summary>
		/// The default minimum age applies when the parameterless constructor is used, for example
		/// during XML deserialization.
		/// </summary>
		float mMinimumAge = 1000.0F;
		public LongevityTargetSpecification ()
		{
		}
		public LongevityTargetSpecification (float age)
		{
			mMinimumAge = age;
		}

		public override string ToString ()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(GetType().Name);
			builder.AppendFormat("(MinimumAge={0})",mMinimumAge);
			return builder.ToString ();
		}

		public float MinimumAge
		{
			get
			{
				return mMinimumAge;
			}
			set
			{
				mMinimumAge = value;
			}
		}
	}

	/// <summary>
	/// Defines a classification spec
	/// </summary>
	public class ClassificationTargetSpecification : TargetSpecification
	{
		ArrayList mClassificationLabels = new ArrayList();
		FirstOnly mFirstOnly = FirstOnly.FIRE_ON_EACH_OCCURENCE;
		public ClassificationTargetSpecification ()
		{
		}
		public Shared.TargetClassificationLabel [] Labels
		{
			get
			{
				// Returns a fresh array each time, so editing the result does not change the
				// specification. Every element must be a TargetClassificationLabel, or the
				// conversion throws.
				return mClassificationLabels.ToArray(typeof(Shared.TargetClassificationLabel)) as Shared.TargetClassificationLabel [];
			}
			set
			{
				// The list is cleared before the new values are added, which replaces the labels.
				// A null value throws only after the clear has already emptied the list.
				mClassificationLabels.Clear ();
				mClassificationLabels.AddRange (value);
			}
		}
		
		public FirstOnly FirstOccuranceOnly
		{
			get
			{
				return mFirstOnly;
			}
			set
			{
				mFirstOnly = value;
			}
		}

		public ClassificationTargetSpecification (FirstOnly firstOnly, ArrayList labels)
		{
			mFirstOnly = firstOnly;
			// Stores the caller's list itself, not a copy. Later changes made through Labels or by
			// the caller show up on both sides.
			mClassificationLabels = labels;
		}
		public ClassificationTargetSpecification (FirstOnly firstOnly, params Shared.TargetClassificationLabel [] labels)
		{
			mFirstOnly = firstOnly;
			foreach (Shared.TargetClassificationLabel label in labels)
			{
				mClassificationLabels.Add (label);
			}

		}
		public override string ToString ()
		{
			// Each label is followed by a comma and the text ends with a newline, so log lines
			// built from this span two lines.
			string s = "ClassificationTargetSpecification, " + mFirstOnly.ToString() + ":";
			foreach (Shared.TargetClassificationLabel label in mClassificationLabels)
			{
				s += label.ToString() + ",";
			}
			s += "\n";
			return s;
		}
	}

	/// <summary>
	/// Defines a stationary classification filter
	/// </summary>
	public class StationaryClassificationTargetSpecification : TargetSpecification
	{
		TimeSpan mTimeSpan;
		ArrayList mStationaryTargetLabels = new ArrayList();
		/// <summary>
		/// The default fires once per target, unlike ClassificationTargetSpecification, which fires
		/// on every occurrence.
		/// </summary>
		private FirstOnly mFirstOnly = FirstOnly.FIRE_ON_FIRST_OCCURENCE_ONLY;
		public StationaryClassificationTargetSpecification ()
		{
		}
		public StationaryClassificationTargetSpecification (TimeSpan timeSpan, params Shared.StationaryTargetLabel [] labels)
		{
			mTimeSpan = timeSpan;
			foreach (Shared.StationaryTargetLabel label in labels)
			{
				mStationaryTargetLabels.Add (label);
			}
		}
		public StationaryClassificationTargetSpecification (TimeSpan timeSpan, ArrayList labels)
		{
			mTimeSpan = timeSpan;
			// Keeps the caller's ArrayList by reference. The Labels setter clears and refills that
			// same shared list.
			mStationaryTargetLabels = labels;
		}
		public override string ToString ()
		{
			string s = "StationaryClassificationTargetSpecification: ";
			foreach (Shared.StationaryTargetLabel label in mStationaryTargetLabels)
			{
				s += label.ToString() + ",";
			}
			s += "\n";
			return s;
		}
		
		public Shared.StationaryTargetLabel [] Labels
		{
			get
			{
				return (Shared.StationaryTargetLabel[])(mStationaryTargetLabels.ToArray(typeof(Shared.StationaryTargetLabel)));
			}
			set
			{
				// Clears before adding, so a null value throws with the labels already emptied.
				mStationaryTargetLabels.Clear ();
				mStationaryTargetLabels.AddRange (value);
			}
		}

		/// <summary>
		/// Gets/Sets the timespan
		/// </summary>
		public TimeSpan TimeSpan
		{
			get
			{
				return mTimeSpan;
			}
			set
			{
				mTimeSpan = value;
			}
		}

		/// <summary>
		/// Gets/Sets first-only flag
		/// </summary>
		public FirstOnly FirstOnly
		{
			get
			{
				return mFirstOnly;
			}
			set
			{
				mFirstOnly = value;
			}
		}
	}

	/// <summary>
	/// Defines a color event
	/// </summary>
	public class ColorTargetSpecification
		: TargetSpecification
	{ 
		ArrayList mColorSpecs = new ArrayList ();
		ArrayList mGreySpecs = new ArrayList ();
		private FirstOnly mFirstOnly = FirstOnly.FIRE_ON_FIRST_OCCURENCE_ONLY;

		public ColorTargetSpecification()
		{
		}
		/// <summary>
		/// Both arrays are required. A null array throws in its foreach.
		/// </summary>
		public ColorTargetSpecification(ColorSpecification[] colorSpecs, ColorSpecification[] greySpecs)
		{
			foreach (ColorSpecification color in colorSpecs)
			{
				mColorSpecs.Add (color);
			}
			foreach (ColorSpecification grey in greySpecs)
			{
				mGreySpecs.Add (grey);
			}
		}
		
		public ColorSpecification [] ColorSpecs
		{
			get
			{
				return (ColorSpecification []) mColorSpecs.ToArray (typeof (ColorSpecification));
			}
			set
			{
				mColorSpecs = new ArrayList (value);
			}
		}
		public ColorSpecification [] GreySpecs
		{
			get
			{
				return (ColorSpecification []) mGreySpecs.ToArray (typeof (ColorSpecification));
			}
			set
			{
				mGreySpecs = new ArrayList (value);
			}
		}
		/// <summary>
		/// Read-only. Every instance keeps FIRE_ON_FIRST_OCCURENCE_ONLY.
		/// </summary>
		public FirstOnly FirstOnly
		{
			get
			{
				return mFirstOnly;
			}
		}
		public override string ToString ()
		{
			string s = "ColorTargetSpecification: ";
			s += "colors: ";
			foreach (ColorSpecification spec in mColorSpecs)
			{
				s += spec.ToString () + ",";
			}
			s += "\n";
			s += "greys: ";
			foreach (ColorSpecification spec in mGreySpecs)
			{
				s += spec.ToString () + ",";
			}
			s += "\n";
			return s;
		}
	}
	
	/// <summary>
	/// Defines a size event
	/// </summary>
	public class SizeTargetSpecification
		: TargetSpecification
	{ 
		public override string ToString ()
		{
			return "SizeTargetSpecification: Currently Unsupported";
		}
		public SizeTargetSpecification()
		{

		}
	}


	/// <summary>
	/// Defines a speed event
	/// </summary>
	public class SpeedTargetSpecification
		: TargetSpecification
	{
		public override string ToString ()
		{
			return "SpeedTargetSpecification: Currently Unsupported";
		}
		public SpeedTargetSpecification()
		{

		}
	}

	/// <summary>
	/// Defines a trajectory event
	/// </summary>
	public class TrajectoryTargetSpecification
		: TargetSpecification
	{
		public override string ToString ()
		{
			return "TrajectoryTargetSpecification: Currently Unsupported";
		}
		public TrajectoryTargetSpecification()
		{

		}
	}


	/// <summary>
	/// Defines an action
	/// </summary>
	[XmlInclude(typeof(PassbackWithBasketActionSpecification))]
	[XmlInclude(typeof(AreaActionSpecification))]
	[XmlInclude(typeof(CrossActionSpecification))]
	[XmlInclude(typeof(BasketActionSpecification))]
	[XmlInclude(typeof(NoActionSpecification))]
	[XmlInclude(typeof(VelocityActionSpecification))]
	[XmlInclude(typeof(PassbackActionSpecification))]
	[XmlInclude(typeof(ApproachVirtualObjectActionSpecification))]
	public abstract class ActionSpecification
	{
        /// <summary>
        /// Both specifications are of the same type
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns>true if they are the same type</returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on runtime type. Any two specifications of the same class
            // compare equal, whatever their areas, names or directions.
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }
            else
            {
                if (this == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Both specifications are of the same type
        /// </summary>
        /// <param name="spec1">spec1</param>
        /// <param name="spec2">spec2</param>
        /// <returns>true if they are the same type</returns>
        public static bool operator ==(ActionSpecification spec1, ActionSpecification spec2)
        {
            // The cast to object avoids calling this overloaded operator recursively when testing
            // for null.
            if ((object)spec1 == null)
            {
                return (object)spec2 == null;
            }
            return spec1.Equals(spec2);
        }

        /// <summary>
        /// Both specifications are not of the same type
        /// </summary>
        /// <param name="spec1">spec1</param>
        /// <param name="spec2">spec2</param>
        /// <returns>true if they are not the same type</returns>
        public static bool operator !=(ActionSpecification spec1, ActionSpecification spec2)
        {
            return !(spec1 == spec2);
        }
        /// <summary>
        /// This is here to make the compiler stop warning me
        /// </summary>
        /// <returns>1</returns>
        public override int GetHashCode()
        {
            // A constant hash keeps GetHashCode consistent with the type-only Equals. Hashed
            // collections then put every specification in one bucket.
            return 1;
        }
	}

	/// <summary>
	/// Defines a no action
	/// </summary>
	public class NoActionSpecification : ActionSpecification
	{
		public override string ToString ()
		{
			return GetType().ToString();
		}
	}

    /// <summary>
    /// This class defines an abstract passback specification
    /// with a radian coordinate system
    /// </summary>
    public class NormalizedPassbackVector
    {
        /// <summary>
        /// AngleInRadians is measured CCW from 0 degrees which is
        /// defined as along the positive X axis
        /// </summary>
        public double AngleInRadians = 0;

        /// <summary>
        /// This represents the East direction (along the positive x-axis)
        /// </summary>
        public static readonly NormalizedPassbackVector East = new NormalizedPassbackVector (0.0);

        /// <summary>
        /// This represents the North direction (along the positive y-axis)
        /// </summary>
        public static readonly NormalizedPassbackVector North = new NormalizedPassbackVector (Math.PI/2.0);
        
        /// <summary>
        /// This represents the West direction (along the negative x-axis)
        /// </summary>
        public static readonly NormalizedPassbackVector West = new NormalizedPassbackVector (Math.PI);

        /// <summary>
        /// This represents the South direction (along the negative y-axis)
        /// </summary>
        public static readonly NormalizedPassbackVector South = new NormalizedPassbackVector (3*Math.PI/2.0);

        /// <summary>
        /// Empty constructor that defaults to East
        /// </summary>
        public NormalizedPassbackVector()
        {
        }

        /// <summary>
        /// Constructor where we specify the angle in radians
        /// larger angles represent closer to the negative Y direction
        /// </summary>
        public NormalizedPassbackVector (double angleInRadians)
        {
            AngleInRadians = angleInRadians;
        }

        /// <summary>
        /// Returns the angle in degrees
        /// </summary>
        public double AngleInDegrees
        {
            get
            {
                // This value is measured clockwise, not counter-clockwise like AngleInRadians. For
                // example, π/2 (North) gives 360 - 90 = 270, and 0 (East) gives 360, not 0.
                return 360.0 - (AngleInRadians / (Math.PI * 2.0)) * 360.0;
            }
        }

        /// <summary>
        /// Returns the x component of the normalized vector representing this angle
        /// </summary>
        public double X
        {
            get { return System.Math.Cos (AngleInRadians); }
        }
        /// <summary>
        /// Returns the y component of a normalized vector representing this angle
        /// </summary>
        public double Y
        {
            get { return System.Math.Sin (AngleInRadians); }           
        }

        /// <summary>
        /// Explicit conversion of passback vector to a 2-D structure with x and y fields
        /// </summary>
        /// <param name="v">this</param>
        /// <returns>(x=this.X),(y=this.Y)</returns>
        public static explicit operator PointF (NormalizedPassbackVector v)
        {
            return new PointF ((float)v.X, (float)v.Y);
        }
        /// <summary>
        /// Given a vector in (x,y) describing an arbitrary vector,
        /// compute the angle in radians.  This function will return
        /// values in the range [0,2pi).
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>Angle in Radians CCW from East with East = 0</returns>
        public static double VectorToRadians (double x, double y)
        {
            // Returns an angle in [0, 2π) measured counter-clockwise from +X. For example, (1,-1)
            // gives Atan(-1) + 2π = 7π/4, and (-1,-1) gives Atan(1) + π = 5π/4.
            if (x > 0.0)
            {
                if (y >= 0.0)
                {
                    return Math.Atan (y / x);
                }
                // A negative Atan result for y < 0 is shifted up by 2π so the result stays
                // non-negative. For example, (1,-0.001) gives a value just under 2π.
                return Math.Atan (y / x) + Math.PI * 2.0;
            }
            // With x exactly zero, y / x would divide by zero, so the axis directions are returned
            // directly.
            if (x == 0.0)
            {
                if (y > 0.0)
                {
                    return Math.PI / 2.0;
                }
                // A zero-length vector has no direction. It maps to 0, so it cannot be told apart
                // from East.
                if (y == 0.0)
                {
                    return 0.0;
                }
                return Math.PI * 3.0 / 2.0;
            }
            // When x < 0, Atan returns a value in (-π/2, π/2), and adding π moves it into (π/2,
            // 3π/2). For example, (-1,1) gives -π/4 + π = 3π/4.
            return Math.Atan (y / x) + Math.PI;
        }

        /// <summary>
        /// Makes a normalized vector from two coordinates
        /// </summary>
        /// <param name="x">X Coordinate</param>
        /// <param name="y">Y Coordinate</param>
        public NormalizedPassbackVector (double x, double y)
        {
            AngleInRadians = VectorToRadians (x, y);
        }
        public override string ToString ()
        {
            return String.Format ("{0}:{1} radians, [{2:0.000000},{3:0.000000}]", GetType().ToString (), AngleInRadians, X,Y);
        }
        public override int GetHashCode ()
        {
            // Radians are scaled by 1e9 before truncating to int so that nearby angles hash
            // differently. The range [0, 2π) stays under int.MaxValue (6.28e9 would not fit, but
            // 2π·1e9 is about 6.28e9). Angles above about 2.147 rad therefore overflow in an
            // unchecked cast and give an unspecified int.
            return (int)(AngleInRadians * 1E+9);
        }
        public override bool Equals (object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Only the exact runtime type counts, so a subclass instance never equals a base
            // instance.
            if (!obj.GetType ().Equals (GetType ()))
            {
                return false;
            }
            NormalizedPassbackVector n = obj as NormalizedPassbackVector;
            // Equality is an exact double comparison. Two vectors built from different (x,y) pairs
            // that name the same direction can still differ in the last bits.
            return n.AngleInRadians.Equals (AngleInRadians);
        }
    }
    /// <summary>
    /// Specifies a 2-D direction of movement for a backoff event
    /// </summary>
    public class PassbackActionSpecification : ActionSpecification
    {
		/// <summary>
		/// The area of interest
		/// </summary>
		public AreaOfInterestSpecification AreaOfInterest = null;

        /// <summary>
        /// South is CCW from positive X-Axis.
        /// North is Opposite.  West is 180 degrees, East is 0 degrees.
        /// </summary>
        public NormalizedPassbackVector DetectionDirection = null;

        private string mName;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PassbackActionSpecification()
        {
        }

        /// <summary>
        /// Alternative constructor
        /// </summary>
        /// <param name="detectDirection">detectDirection</param>
        public PassbackActionSpecification(NormalizedPassbackVector detectDirection)
        {
            DetectionDirection = detectDirection;
			// This overload defaults to the full frame. The parameterless constructor leaves
			// AreaOfInterest null.
			AreaOfInterest = new FullFrameAreaOfInterestSpecification ();
        }

		public PassbackActionSpecification(NormalizedPassbackVector detectDirection, AreaOfInterestSpecification aoiSpec)
		{
			DetectionDirection = detectDirection;
			AreaOfInterest = aoiSpec;
		}

		public PassbackActionSpecification(NormalizedPassbackVector detectDirection,  AreaOfInterestSpecification aoiSpec, string Name)
		{
			DetectionDirection = detectDirection;
			AreaOfInterest = aoiSpec;
			mName = Name;
		}

		public override string ToString ()
		{
			return GetType().ToString();
		}

		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}
    }

	/// <summary>
	/// This action specification describes a basket enter event.  It is common for there
	/// to be many basket event specifications at any given point in time.  They are also
	/// all stateful.
	/// </summary>
	public class BasketActionSpecification : ActionSpecification
	{
		/// <summary>
		/// The area that defines the basket
		/// </summary>
		public AreaOfInterestSpecification AreaOfInterest = null;
		private string mName;

		/// <summary>
		/// Constructor
		/// </summary>
		public BasketActionSpecification()
		{
			// Unlike the passback default, a basket built without arguments covers the full frame.
			AreaOfInterest = new FullFrameAreaOfInterestSpecification();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aoiSpec">The area specification that defines the basket</param>
		public BasketActionSpecification(AreaOfInterestSpecification aoiSpec)
		{
			AreaOfInterest = aoiSpec;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aoiSpec">The area specification that defines the basket</param>
		public BasketActionSpecification(AreaOfInterestSpecification aoiSpec, string Name)
		{
			AreaOfInterest = aoiSpec;
			mName = Name;
		}

		/// <summary>
		/// Used for logging
		/// </summary>
		/// <returns>A string representing this actionspec</returns>
		public override string ToString ()
		{
			return GetType().ToString();
		}

		public string Name
		{
			get { return mName; }
			set {mName = value; }
		}
	}

	/// <summary>
	/// Defines a passbackwithbasket specification action
	/// </summary>
	public class PassbackWithBasketActionSpecification : PassbackActionSpecification
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PassbackWithBasketActionSpecification()
		{
		}
	}

	/// <summary>
	/// Specifies a virtual object approach
	/// </summary>
	public class ApproachVirtualObjectActionSpecification
		: ActionSpecification
	{
		VirtualObjectSpecification mVirtualObject;
		double mThreshholdDistance;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ApproachVirtualObjectActionSpecification ()
		{
		}

		/// <summary>
		/// Gets/Sets the VirtualObject
		/// </summary>
		public VirtualObjectSpecification VirtualObject
		{
			get
			{
				return mVirtualObject;
			}
			set
			{
				mVirtualObject = value;
			}
		}

		/// <summary>
		/// Gets/Sets the ThreshholdDistance
		/// </summary>
		public double ThreshholdDistance
		{
			get
			{
				return mThreshholdDistance;
			}
			set
			{
				mThreshholdDistance = value;
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ApproachVirtualObjectActionSpecification(VirtualObjectSpecification virtualObject, double distance)
		{
			mVirtualObject = virtualObject;
			mThreshholdDistance = distance;
		}

		/// <summary>
		/// Generates a String Representation of this object
		/// </summary>
		public override string ToString ()
		{
			return "ApproachVirtualObjectActionSpecification";
		}
	}

	/// <summary>
	/// Specifies the crossing of a tripwire, regardless of direction
	/// </summary>
	public class CrossActionSpecification 
		: ActionSpecification
	{
		TripwireSpecification mTripwire;
		/// <summary>
		/// Constructor
		/// </summary>
		public CrossActionSpecification()
		{
		}

		/// <summary>
		/// Gets/Sets the Tripwire
		/// </summary>
		public TripwireSpecification Tripwire
		{
			get
			{
				return mTripwire;
			}
			set
			{
				mTripwire = value;
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tripWire">The tripwire.</param>
		public CrossActionSpecification (TripwireSpecification tripWire)
		{
			mTripwire = tripWire;
		}
	
		/// <summary>
		/// Returns the Tripwire.
		/// </summary>	
		public TripwireSpecification GetTripwrire()
		{
			return mTripwire;
		}

		/// <summary>
		/// used for logging
		/// </summary>
		/// <returns>A string representing this object</returns>
		public override string ToString ()
		{
			string s = "CrossActionSpecification: ";
			// mTripwire is null after the parameterless constructor until Tripwire is set. In that
			// state this line throws.
			s += mTripwire.ToString();
			return s;
		}
	}

	/// <summary>
	/// Specifies an area-of-interest action.
	/// </summary>
	public class AreaActionSpecification : ActionSpecification
	{
		/// <summary>
		/// Defines a set of tests to use when an occurance occurs in a designated region of interest
		/// Looks for EACH_OCCURENCE or FIRST_ONLY events
		/// </summary>
		private AreaOfInterestSpecification mAreaOfInterest;
		private TimeSpan mDuration;
		ArrayList mActionTypes = new ArrayList ();
		private string mName;
		private FirstOnly mFirstOnly = FirstOnly.FIRE_ON_EACH_OCCURENCE;
		private int mEventCount = 0;
		private float mPercentage = 0.0F;

		/// <summary>
		/// Constructor
		/// </summary>
		public AreaActionSpecification()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="area">The area</param>
		/// <param name="duration">The duration</param>
		/// <param name="actionTypes">The list of actiontypes</param>
		public AreaActionSpecification (AreaOfInterestSpecification area, TimeSpan duration, 
			params AoiEventType[] actionTypes)
		{
			// The types are copied into this object's own list. A later change to the caller's
			// array does not affect them.
			mActionTypes.AddRange (actionTypes);
			// A null area widens the action to the whole frame instead of being stored as null.
			if (area != null)
			{
				mAreaOfInterest = area;
			}
			else
			{
				mAreaOfInterest = new FullFrameAreaOfInterestSpecification();
			}
			mDuration = duration;
			mFirstOnly = FirstOnly.FIRE_ON_EACH_OCCURENCE;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="area">The area</param>
		/// <param name="duration">The duration</param>
		/// <param name="actionTypes">The list of actiontypes</param>
		public AreaActionSpecification (AreaOfInterestSpecification area, TimeSpan duration, 
			ArrayList actionTypes)
		{
			// Every element must be an AoiEventType. Any other element throws InvalidCastException
			// during the loop.
			foreach (AoiEventType actionType in actionTypes)
			{
				mActionTypes.Add (actionType);
			}
			// A null area becomes a full-frame area, the same as in the params constructor.
			if (area != null)
			{
				mAreaOfInterest = area;
			}
			else
			{
				mAreaOfInterest = new FullFrameAreaOfInterestSpecification();
			}
			mDuration = duration;
			mFirstOnly = FirstOnly.FIRE_ON_EACH_OCCURENCE;
		}

		/// <summary>
		/// Gets/Sets the ActionTypes
		/// </summary>
		[XmlArrayItem( typeof(AoiEventType) )]
		public ArrayList ActionTypes
		{
			get
			{
				return mActionTypes;
			}
			set
			{
				mActionTypes = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Area
		/// </summary>
		public AreaOfInterestSpecification Area
		{
			get
			{
				return mAreaOfInterest;
			}
			set
			{
				mAreaOfInterest = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Duration
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				return mDuration;
			}
			set
			{
				mDuration = value;
			}
		}

		/// <summary>
		/// Gets/Sets FirstOnly
		/// </summary>
		public FirstOnly FirstOnly
		{
			get
			{
				return mFirstOnly;
			}
			set
			{
				mFirstOnly = value;
			}
		}

		/// <summary>
		/// Gets/Sets Name
		/// </summary>
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		/// <summary>
		/// Gets/Sets EventCount
		/// </summary>
		public int EventCount
		{
			get
			{
				return mEventCount;
			}
			set
			{
				mEventCount = value;
			}
		}

		/// <summary>
		/// Gets/Sets Percentage
		/// </summary>
		public float Percentage
		{
			get
			{
				return mPercentage;
			}
			set
			{
				mPercentage = value;
			}
		}

		/// <summary>
		/// Creates a string representation of this for logging
		/// </summary>
		/// <returns>The string representation</returns>
		public override string ToString ()
			{
				string s = "AreaActionSpecification: ";
				foreach (AoiEventType t in ActionTypes)
				{
					s += t.ToString () + " ";
				}
				// mAreaOfInterest is null after the parameterless constructor until Area is set.
				// In that state this line throws.
				s += mAreaOfInterest.ToString () + " " + mDuration.ToString() + " " + this.FirstOnly.ToString ();
				return s;
			}
	}

	/// <summary>
	/// This action specification defines that an entity must be in directionality direction
	/// spatially related to the target object target for duration time
	/// </summary>
	public class SpatialRelationActionSpecification : ActionSpecification
	{
		private TargetID mTarget;
		private SpatialRelationDirection mDirection;
		private TimeSpan mDuration;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="target">The target.  Specified relation will be with respect to this target</param>
		/// <param name="direction">The direction of the relation</param>
		/// <param name="duration">The duration.  if zero, no state is maintained</param>
		public SpatialRelationActionSpecification (TargetID target, SpatialRelationDirection direction, TimeSpan duration)
		{	
			// A zero duration means the relation is checked without keeping any state between
			// frames.
			mTarget = target;
			mDirection = direction;
			mDuration = duration;
		}
		/// <summary>
		/// Constructor.  Duration defaults to zero so no state is maintained
		/// </summary>
		/// <param name="target">The target.  Specified relation will be with respect to this target</param>
		/// <param name="direction">The direction of the relation</param>
		public SpatialRelationActionSpecification (TargetID target, SpatialRelationDirection direction)
			: this (target, direction, TimeSpan.Zero)
		{
		}

	}

	/// <summary>
	/// Defines a velocity-change event
	/// </summary>
	public class VelocityActionSpecification : ActionSpecification
	{
		/// <summary>
		/// Defines the velocity point of behavior
		/// </summary>
		public class VelocityPoint
		{
			private float mXCoord = 0;
			private float mYCoord = 0;
			private float mXSpeed = 0;
			private float mYSpeed = 0;
			/// <summary>
			/// Constructor
			/// </summary>
			public VelocityPoint()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="xCoord">xCoord</param>
			/// <param name="yCoord">yCoord</param>
			/// <param name="xSpeed">xSpeed</param>
			/// <param name="ySpeed">ySpeed</param>
			public VelocityPoint(float xCoord, float yCoord, float xSpeed, float ySpeed)
			{
				mXCoord = xCoord;
				mYCoord = yCoord;
				mXSpeed = xSpeed;
				mYSpeed = ySpeed;
			}


			/// <summary>
			/// Gets/Sets the xSpeed
			/// </summary>
			public float XSpeed
			{
				get
				{
					return mXSpeed;
				}
				set
				{
					mXSpeed = value;
				}
			}
			/// <summary>
			/// Gets/Sets the ySpeed
			/// </summary>
			public float YSpeed
			{
				get
				{
					return mYSpeed;
				}
				set
				{
					mYSpeed = value;
				}
			}
			/// <summary>
			/// Gets/Sets the yCoord
			/// </summary>
			public float YCoord
			{
				get
				{
					return mYCoord;
				}
				set
				{
					mYCoord = value;
				}
			}
			/// <summary>
			/// Gets/sets the xCoord
			/// </summary>
			public float XCoord
			{
				get
				{
					return mXCoord;
				}
				set
				{
					mXCoord = value;
				}
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public VelocityActionSpecification()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="vpBG">The background point</param>
		/// <param name="vpFG">The foreground point</param>
		/// <param name="isFaster">Do you want faster or slower changes?</param>
		/// <param name="aoiSpec">The area of interest</param>
		public VelocityActionSpecification 
			(VelocityPoint vpBG, VelocityPoint vpFG, bool isFaster, AreaOfInterestSpecification aoiSpec)
		{
			// Background and foreground points are stored by reference, not copied.
			mAOISpec = aoiSpec;
			mVelocityPointBackground = vpBG;
			mVelocityPointForeground = vpFG;
			mIsFaster = isFaster;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xCoordBG">Background x-coordinate</param>
		/// <param name="yCoordBG">Background y-coordinated</param>
		/// <param name="xSpeedBG">X-velocity of the background</param>
		/// <param name="ySpeedBG">Y-velocity of the background</param>
		/// <param name="xCoordFG">Foreground x-coordinate</param>
		/// <param name="yCoordFG">Foreground y-coordinate</param>
		/// <param name="xSpeedFG">X-velocity of the foreground</param>
		/// <param name="ySpeedFG">Y-velocity of the foreground</param>
		/// <param name="isFaster">Do you want faster or slower changes?</param>
		/// <param name="aoiSpec">The area of interest</param>
		public VelocityActionSpecification 
			(float xCoordBG, float yCoordBG, float xSpeedBG, float ySpeedBG, 
			float xCoordFG, float yCoordFG, float xSpeedFG, float ySpeedFG, bool isFaster,
			AreaOfInterestSpecification aoiSpec)
		{
			mAOISpec = aoiSpec;
			mVelocityPointBackground = new VelocityPoint (xCoordBG, yCoordBG, xSpeedBG, ySpeedBG);
			mVelocityPointForeground = new VelocityPoint (xCoordFG, yCoordFG, xSpeedFG, ySpeedFG);
			mIsFaster = isFaster;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="vpBG">The background point</param>
		/// <param name="vpFG">The foreground point</param>
		/// <param name="isFaster">Do you want faster or slower changes?</param>
		public VelocityActionSpecification 
			(VelocityPoint vpBG, VelocityPoint vpFG, bool isFaster)
		{
			// This overload leaves AreaOfInterest null. It does not default to the full frame.
			mVelocityPointBackground = vpBG;
			mVelocityPointForeground = vpFG;
			mIsFaster = isFaster;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xCoordBG">Background x-coordinate</param>
		/// <param name="yCoordBG">Background y-coordinated</param>
		/// <param name="xSpeedBG">X-velocity of the background</param>
		/// <param name="ySpeedBG">Y-velocity of the background</param>
		/// <param name="xCoordFG">Foreground x-coordinate</param>
		/// <param name="yCoordFG">Foreground y-coordinate</param>
		/// <param name="xSpeedFG">X-velocity of the foreground</param>
		/// <param name="ySpeedFG">Y-velocity of the foreground</param>
		/// <param name="isFaster">Do you want faster or slower changes?</param>
		public VelocityActionSpecification 
			(float xCoordBG, float yCoordBG, float xSpeedBG, float ySpeedBG, 
			float xCoordFG, float yCoordFG, float xSpeedFG, float ySpeedFG, bool isFaster)
		{
			mVelocityPointBackground = new VelocityPoint (xCoordBG, yCoordBG, xSpeedBG, ySpeedBG);
			mVelocityPointForeground = new VelocityPoint (xCoordFG, yCoordFG, xSpeedFG, ySpeedFG);
			mIsFaster = isFaster;
		}
		
		VelocityPoint mVelocityPointBackground = null;
		VelocityPoint mVelocityPointForeground = null;
		AreaOfInterestSpecification mAOISpec = null;

		/// <summary>
		/// A field initializer runs before any constructor body, so mIsFaster is true unless a
		/// constructor or the setter changes it.
		/// </summary>
		bool mIsFaster = true;

		/// <summary>
		/// Gets/Sets the background velocity point
		/// </summary>
		public VelocityPoint VelocityPointBackground
		{
			get
			{
				return mVelocityPointBackground;
			}
			set
			{
				mVelocityPointBackground = value;
			}
		}

		/// <summary>
		/// Gets/Sets the foreground velocity point
		/// </summary>
		public VelocityPoint VelocityPointForeground
		{
			get
			{
				return mVelocityPointForeground;
			}
			set
			{
				mVelocityPointForeground = value;
			}
		}

		/// <summary>
		/// Gets/Sets the speed flag
		/// </summary>
		public bool IsFaster
		{
			get
			{
				return mIsFaster;
			}
			set
			{
				mIsFaster = value;
			}
		}

		/// <summary>
		/// Gets/Sets the area of interest
		/// </summary>
		public AreaOfInterestSpecification AreaOfInterest
		{
			get
			{
				return mAOISpec;
			}
			set
			{
				mAOISpec = value;
			}
		}
	}

	/// <summary>
	/// Defines a temporal specification
	/// </summary>
	[XmlInclude(typeof(NoTemporalSpecification))]
	[XmlInclude(typeof(TimeOfInterestSpecification))]
	public abstract class TemporalSpecification
	{
		/// <summary>
		/// Both specifications are of the same type, as for ActionSpecification
		/// </summary>
		public override bool Equals(object obj)
		{
			return (obj != null) && (this.GetType() == obj.GetType());
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}

	/// <summary>
	/// Defines no temporal constraint
	/// </summary>
	public class NoTemporalSpecification : TemporalSpecification
	{
		/// <summary>
		/// Creates a string represenation of this for logging
		/// </summary>
		/// <returns>The string understood by operators</returns>
		public override string ToString ()
		{
			return "NoTemporalSpecification";
		}
	}

	/// <summary>
	/// Defines a temporal constraint filter
	/// </summary>
	public class TimeOfInterestSpecification : TemporalSpecification
	{
		Util.Schedule mSchedule = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public TimeOfInterestSpecification ()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public TimeOfInterestSpecification (Util.Schedule schedule)
		{
			mSchedule = schedule;
		}

		/// <summary>
		/// Gets/Sets the schedule
		/// </summary>
		public Schedule Schedule
		{
			get
			{
				return mSchedule;
			}
			set
			{
				mSchedule = value;
			}
		}	
	
		/// <summary>
		/// Determines if the schedule contains the given time
		/// </summary>
		/// <param name="timeInQuestion">The time in question</param>
		/// <returns>true if it is in the schedule</returns>
		public bool Contains (DateTime timeInQuestion)
		{
			// Delegates directly to the schedule without a null check. The schedule must be
			// assigned first.
			return mSchedule.Contains (timeInQuestion);
		}

		/// <summary>
		/// create a string repr for logging
		/// </summary>
		/// <returns>A string understood by operators</returns>
		public override string ToString ()
		{
			// mSchedule is null after the parameterless constructor until Schedule is set. Both
			// this method and Contains then throw.
			return "TimeOfInterestSpecification: " + mSchedule.ToString();
		}
	}

	/// <summary>
	/// Defines a grouping of days for use by the TimeOfInterest
	/// </summary>
	public class DayOfWeekMask
	{
		ArrayList mDays = new ArrayList ();

		/// <summary>
		/// Constructor
		/// </summary>
		public DayOfWeekMask ()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="days">Pass in the array of DayOfWeek's</param>
		public DayOfWeekMask (ArrayList days)
		{
			// Each element must be a DayOfWeek. Duplicates are kept, which is harmless for
			// IsActive.
			foreach (DayOfWeek day in days)
			{
				mDays.Add (day);
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="days">Pass in the list of DayOfWeek's</param>
		public DayOfWeekMask (params DayOfWeek [] days)
		{
			foreach (DayOfWeek day in days)
			{
				mDays.Add (day);
			}
		}

		/// <summary>
		/// Determines if the given day is in the object
		/// </summary>
		/// <param name="day">The DayOfWeek in question</param>
		/// <returns>true if it is</returns>
		public bool IsActive (DayOfWeek day)
		{
			return mDays.Contains (day);
		}

		/// <summary>
		/// Adds the day
		/// </summary>
		/// <param name="day">The day to add</param>
		public void Add (DayOfWeek day)
		{
			// Duplicates are allowed, and ToString lists them once for each time they were added.
			mDays.Add (day);
		}
		/// <summary>
		/// Adds the days
		/// </summary>
		/// <param name="days">The days to add</param>
		public void Add (ArrayList days)
		{
			foreach (DayOfWeek day in days)
			{
				mDays.Add (day);
			}
		}
		/// <summary>
		/// Clears the days
		/// </summary>
		public void Clear ()
		{
			mDays.Clear ();
		}

		/// <summary>
		/// Creates a string represenation of the data
		/// </summary>
		/// <returns>The string represenation of this object</returns>	
		public override string ToString ()
		{
			System.IO.StringWriter writer = new System.IO.StringWriter ();
			writer.Write ("DayOfWeekMask=");
			foreach (DayOfWeek day in mDays)
			{
				// Every day is followed by ", ", so the output ends with a trailing separator.
				writer.Write ("{0}, ", day);
			}
			return writer.ToString ();
		}
	}

	/// <summary>
	/// Combines event specifications
	/// </summary>
	[XmlInclude(typeof(NoCombinatorSpecification))]
	[XmlInclude(typeof(AfterCombinatorSpecification))]
	[XmlInclude(typeof(AndCombinatorSpecification))]
	[XmlInclude(typeof(OrCombinatorSpecification))]
	[XmlInclude(typeof(WithinTimespanOfCombinatorSpecification))]
	[XmlInclude(typeof(BeforeCombinatorSpecification))]
	public abstract class CombinatorSpecification
	{
		/// <summary>
		/// set of predicates (some are duration specifications)
		/// </summary>
		protected ArrayList mEventSpecs = new ArrayList();
		/// <summary>
		/// The events
		/// </summary>
		public ArrayList EventSpecifications
		{
			get
			{
				return mEventSpecs;
			}
			// The setter replaces the list reference, so a list passed in here is shared with the
			// caller.
			set
			{
				mEventSpecs = value;
			}
		}
		/// <summary>
		/// Adds the event
		/// </summary>
		/// <param name="e">The event specification to add</param>
		public virtual void Add (EventSpecification e)
		{
			// No type check is made here. Lists set through EventSpecifications can hold anything,
			// and ToString in the subclasses casts each element to EventSpecification.
			mEventSpecs.Add (e);
		}
		/// <summary>
		/// Clears the data
		/// </summary>
		public virtual void Clear ()
		{
			mEventSpecs.Clear();
		}

        /// <summary>
        /// Both specifications are the same
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns>true if they are the same type</returns>
        public override bool Equals(object obj)
        {
            // As with ActionSpecification, combinators compare equal by runtime type only. Their
            // event lists are ignored.
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }
            else
            {
                if (this == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Both specifications are the same
        /// </summary>
        /// <param name="spec1">spec1</param>
        /// <param name="spec2">spec2</param>
        /// <returns>true if they are the same type</returns>
        public static bool operator ==(CombinatorSpecification spec1, CombinatorSpecification spec2)
        {
            // The cast to object prevents recursion into this operator during the null check.
            if ((object)spec1 == null)
            {
                return (object)spec2 == null;
            }
            return spec1.Equals(spec2);
        }

        /// <summary>
        /// Both specifications are not the same
        /// </summary>
        /// <param name="spec1">spec1</param>
        /// <param name="spec2">spec2</param>
        /// <returns>true if they are not the same type</returns>
        public static bool operator !=(CombinatorSpecification spec1, CombinatorSpecification spec2)
        {
            return !(spec1 == spec2);
        }
        /// <summary>
        /// This is here to make the compiler stop warning me
        /// </summary>
        /// <returns>1</returns>
        public override int GetHashCode()
        {
            // A constant hash matches the type-only Equals, which puts all combinators in the same
            // hash bucket.
            return 1;
        }

	}

	/// <summary>
	/// This combinator specification contains types that contain duration
	/// </summary>
	public abstract class DurationCombinatorSpecification 
		: CombinatorSpecification
	{
		/// <summary>
		/// The duration
		/// </summary>
		protected TimeSpan mTimeSpan;

		/// <summary>
		/// Gets/Sets duration
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				return mTimeSpan;
			}
			set
			{
				mTimeSpan = value;
			}
		}

		/// <summary>
		/// Gets/sets target relationship for Duration Combinator
		/// </summary>
		protected TargetRelationshipLabel mTargetRelationship = TargetRelationshipLabel.SAME;

		/// <summary>
		/// Gets/sets target relationship for Duration Combinator
		/// </summary>
		public TargetRelationshipLabel TargetRelationship
		{
			get
			{
				return mTargetRelationship;
			}
			set
			{
				mTargetRelationship = value;
			}
		}

		/// <summary>
		/// Gets/sets the spatial relationship for Duration Combinator
		/// </summary>
		protected SpatialRelationshipLabel mSpatialRelationship = SpatialRelationshipLabel.ANY;

		/// <summary>
		/// Gets/sets the spatial relationship for Duration Combinator
		/// </summary>
		public SpatialRelationshipLabel SpatialRelationship
		{
			get
			{
				return mSpatialRelationship;
			}
			set
			{
				mSpatialRelationship = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the threshold for Duration Combinator
		/// </summary>
		protected double mSpatialRelationshipThreshold = 0.0;

		/// <summary>
		/// Gets/sets the theshold for Duration Combinator
		/// </summary>
		public double SpatialRelationshipThreshold
		{
			get
			{
				return mSpatialRelationshipThreshold;
			}
			set
			{
				mSpatialRelationshipThreshold = value;
			}
		}

		/// <summary>
		/// Creates a spatial relationship from this duration combinator
		/// </summary>
		/// <returns>The spatial relationship</returns>
		public SpatialRelationship CreateSpatialRelationship ()
		{
			// ANY takes no threshold, so SpatialRelationshipThreshold only matters for the other
			// labels.
			if (mSpatialRelationship == SpatialRelationshipLabel.ANY)
			{
				return new SpatialRelationship (mSpatialRelationship);
			}
			else
			{
				return new SpatialRelationship (mSpatialRelationship, mSpatialRelationshipThreshold);
			}
		}

		/// <summary>
		/// The filter for the FirstOnlyFlag for Duration Combinator
		/// </summary>
		protected FirstOnly mFirstOnly = FirstOnly.FIRE_ON_EACH_OCCURENCE;
		/// <summary>
		/// Filter for the first only flag for Duration combinator
		/// </summary>
		public FirstOnly FirstOnlyFlag
		{
			get
			{
				return mFirstOnly;
			}
			set
			{
				mFirstOnly = value;
			}
		}
	}

	/// <summary>
	/// no combination
	/// </summary>
	public class NoCombinatorSpecification : CombinatorSpecification
	{
		/// <summary>
		/// As a string, for operator
		/// </summary>
		/// <returns>This type as a string</returns>
		public override string ToString ()
		{
			return "NoCombinatorSpecification";
		}
	}

	/// <summary>
	/// combine by anding
	/// </summary>
	public class AndCombinatorSpecification: CombinatorSpecification
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AndCombinatorSpecification()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="eventList">pass a List of EventSpecification as arguments</param>
		public AndCombinatorSpecification (params EventSpecification [] eventList)
		{
			foreach (EventSpecification e in eventList)
			{
				mEventSpecs.Add (e);
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="eventList">pass a List</param>
		public AndCombinatorSpecification (ArrayList eventList)
		{
			foreach (EventSpecification e in eventList)
			{
				mEventSpecs.Add (e);
			}
		}
		/// <summary>
		/// Converts this into a string for logging
		/// </summary>
		/// <returns>The string representation used by the system</returns>
		public override string ToString ()
		{
			string s = "AndCombinatorSpecification: ";
			foreach (EventSpecification e in mEventSpecs)
			{
				s += e.ToString ();
			}
			return s;
		}
	}

	/// <summary>
	/// Combine by oring
	/// </summary>
	public class OrCombinatorSpecification: CombinatorSpecification
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public OrCombinatorSpecification()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="eventList">pass a List of EventSpecification as arguments</param>
		public OrCombinatorSpecification (params EventSpecification [] eventList)
		{
			foreach (EventSpecification e in eventList)
			{
				mEventSpecs.Add (e);
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="eventList">pass a List</param>
		public OrCombinatorSpecification (ArrayList eventList)
		{
			foreach (EventSpecification e in eventList)
			{
				mEventSpecs.Add (e);
			}
		}

		/// <summary>
		/// Converts this into a string for logging
		/// </summary>
		/// <returns>The string representation used by the system</returns>
		public override string ToString ()
		{
			string s = "OrCombinatorSpecification: ";
			foreach (EventSpecification e in mEventSpecs)
			{
				s += e.ToString ();
			}
			return s;
		}
	}

	/// <summary>
	/// Combines a set of events such that the second event happens before the 
	/// time period has elasped
	/// </summary>
	public class BeforeCombinatorSpecification: DurationCombinatorSpecification
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public BeforeCombinatorSpecification()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="timeSpan">The window of time for the second event to occur</param>
		/// <param name="eventList">The list of EventSpecification's</param>
		public BeforeCombinatorSpecification (TimeSpan timeSpan, params EventSpecification [] eventList)
		{
			// The duration is the window in which the later event must follow the earlier one. The
			// order of the event list sets which event is first.
			mTimeSpan = timeSpan;
			foreach (EventSpecification e in eventList)
			{
				mEventSpecs.Add (e);
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="timeSpan">The window of time for the first event to occur</param>
		/// <param name="eventList">The list of EventSpecification's</param>
		public BeforeCombinatorSpecification (TimeSpan timeSpan, ArrayList eventList)
		{
			mTimeSpan = timeSpan;
			foreach (EventSpecification e in eventList)
			{
				mEventSpecs.Add (e);
			}
		}

		/// <summary>
		/// Converts this into a string for logging
		/// </summary>
		/// <returns>The string representation used by the system</returns>
		public override string ToString ()
		{
			string s = "BeforeCombinatorSpecification: ";
			foreach (EventSpecification e in mEventSpecs)
			{
				s += e.ToString ();
			}
			return s;
		}
	}
}
