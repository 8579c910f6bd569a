/*
 * Holds a directed segment as two PointF values whose ends can be set; equality compares Start
 * with Start and End with End, so a line and its reverse count as different lines.
 */
using System.Drawing;

namespace SystemInfrastructure
{
	/// <summary>
	/// A line from Start to End; its direction tells left from right for a tripwire.
	/// </summary>
	public struct DirectedLineF
	{
		private PointF mStart;
		private PointF mEnd;

		public DirectedLineF(PointF start, PointF end)
		{
			mStart = start;
			mEnd = end;
		}

		public PointF Start
		{
			get { return mStart; }
			set { mStart = value; }
		}

		public PointF End
		{
			get { return mEnd; }
			set { mEnd = value; }
		}

		public override bool Equals(object obj)
		{
			return obj is DirectedLineF && this == (DirectedLineF)obj;
		}

		public static bool operator ==(DirectedLineF line1, DirectedLineF line2)
		{
			return line1.mStart == line2.mStart && line1.mEnd == line2.mEnd;
		}

		public static bool operator !=(DirectedLineF line1, DirectedLineF line2)
		{
			return !(line1 == line2);
		}

		/// <summary>
		/// XOR gives a line and its reverse the same hash, and gives 0 when Start equals End;
		/// Equals still tells these apart.
		/// </summary>
		public override int GetHashCode()
		{
			return mStart.GetHashCode() ^ mEnd.GetHashCode();
		}

		public override string ToString()
		{
			return "Line " + mStart.ToString() + " -> " + mEnd.ToString();
		}
	}
}
