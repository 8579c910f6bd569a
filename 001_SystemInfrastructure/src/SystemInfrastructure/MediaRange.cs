using System;

namespace SystemInfrastructure
{
	//-----------------------------------------------------------------------------
	/// <summary>
	/// Defines a video file time range
	/// </summary>
	public class MediaRange : ICloneable
	{
		/// <summary>
		/// A negative end time stands for "to the end of the media", so SpanInSeconds is only a
		/// real duration when the end is not EndOfMedia; for example, start 5 with EndOfMedia gives
		/// a span of -6.
		/// </summary>
		public const double EndOfMedia = -1;
		public const double StartOfMedia = 0;
		
		double mStartTime = StartOfMedia;
		public double StartTimeInSeconds { get { return mStartTime; } set { mStartTime = value; } }
		
		double mEndTime = 0;
		public double EndTimeInSeconds { get { return mEndTime; } set { mEndTime = value; } }
		
		public double SpanInSeconds { get { return mEndTime - mStartTime; } }
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>defaults time range from 0 thru to EndOfMedia</remarks>
		public MediaRange()
		{
			mStartTime = MediaRange.StartOfMedia;
			mEndTime = MediaRange.EndOfMedia;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="start">Start time in seconds</param>
		public MediaRange(double start)
		{
			mStartTime = start;
			mEndTime = MediaRange.EndOfMedia;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="start">Start time in seconds</param>
		/// <param name="end">End time in seconds</param>
		/// <remarks> use MediaRange.EndOfMedia for end of the media</remarks>
		public MediaRange(double start, double end)
		{
			mStartTime = start;
			mEndTime = end;
		}
		
		#region ICloneable Members

		/// <summary>
		/// Returns a new MediaRange holding the same start and end; later changes to either object
		/// do not affect the other.
		/// </summary>
		public object Clone()
		{
			MediaRange r = new MediaRange();
			r.mStartTime = mStartTime;
			r.mEndTime = mEndTime;
			return r;
		}

		#endregion
		
		public override string ToString()
		{
			// StartOfMedia is 0, so a range that starts at exactly 0 seconds prints as
			// "StartOfMedia" instead of "0s".
			string start = mStartTime == MediaRange.StartOfMedia ? "StartOfMedia" : mStartTime + "s";
			string end = mEndTime == MediaRange.EndOfMedia ? "EndOfMedia" : mEndTime + "s";
			return "MediaRange(Start=" + start + ", End=" + end + ")";
		}
	}
}
