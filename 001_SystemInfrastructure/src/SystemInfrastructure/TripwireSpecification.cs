/*
 * Describes a tripwire as a directed line plus a crossing direction, a height and a name.
 * XmlSerializer writes the points through the Line property, since the start and end accessors
 * carry XmlIgnore. Equality covers line, height and direction but not the name.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace SystemInfrastructure
{
	public class TripwireSpecification : VirtualObjectSpecification
	{
		private DirectedLineF mLine;
		private LineCrossDirection mDirection;
		private double mHeight;
		private string mName = "";

		public TripwireSpecification()
		{
		}

		/// <summary>
		/// Constructors assign through the properties so that the Line setter's check runs; height
		/// starts at 0.0.
		/// </summary>
		public TripwireSpecification(DirectedLineF line, LineCrossDirection direction)
		{
			Line = line;
			Direction = direction;
			Height = 0.0;
		}

		public TripwireSpecification(PointF start, PointF end, LineCrossDirection direction)
		{
			Line = new DirectedLineF(start, end);
			Direction = direction;
			Height = 0.0;
		}		

        public TripwireSpecification(PointF start, PointF end, LineCrossDirection direction, string name)
		{
			Line = new DirectedLineF(start, end);
			Direction = direction;
			Height = 0.0;
            Name = name;
		}

        /// <summary>
        /// The name plays no part in Equals, GetHashCode or ToString.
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

        public DirectedLineF Line
		{
			get
			{
				return mLine;
			}
			set
			{
				mLine = value;
				CheckLine();
			}
		}

		/// <summary>
		/// Writes go into the stored line; left out of XML because Line already carries both
		/// points.
		/// </summary>
		[XmlIgnore]
		public PointF StartPoint
		{
			get
			{
				return mLine.Start;
			}
			set
			{
				mLine.Start = value;
				CheckLine();
			}
		}

		[XmlIgnore]
		public PointF EndPoint
		{
			get
			{
				return mLine.End;
			}
			set
			{
				mLine.End = value;
				CheckLine();
			}
		}

		public double Height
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

		public LineCrossDirection Direction
		{
			get
			{
				return mDirection;
			}
			set
			{
				mDirection = value;
			}
		}

		private void CheckLine()
		{
		}

		public override string ToString()
		{
			string s = "TripwireSpecification ";
			s += this.Line.ToString() + " ";
			s += this.Direction.ToString() + " ";
			s += "Height: " + this.Height.ToString() + "\n";
			return s;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			TripwireSpecification spec = obj as TripwireSpecification;
			if (spec == null)
			{
				return false;
			}
			if (spec.Line != this.Line)
			{
				return false;
			}
			if (spec.Height != this.Height)
			{
				return false;
			}
			if (spec.Direction != this.Direction)
			{
				return false;
			}
			return true;
		}

		public static bool operator ==(TripwireSpecification spec1, TripwireSpecification spec2)
		{
			// A null left operand is equal only to another null.
			if (ReferenceEquals(spec1, null))
			{
				return ReferenceEquals(spec2, null);
			}
			return spec1.Equals(spec2);
		}

		/// <summary>
		/// Defined through == so both operators stay in step, null handling included.
		/// </summary>
		public static bool operator !=(TripwireSpecification spec1, TripwireSpecification spec2)
		{
			return !(spec1 == spec2);
		}

		/// <summary>
		/// Truncates the start X toward zero, so X values of 3.2 and 3.9 both hash to 3, and -3.9
		/// hashes to -3.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)this.StartPoint.X;
		}
	}
}
