using System;
using System.Xml.Serialization;

namespace SystemInfrastructure.Util
{
	/// <summary>
	/// When a rule is active: on the listed days, from StartTime up to (not including) EndTime.
	/// An EndTime at or before StartTime runs past midnight; equal times cover the whole day.
	/// A new schedule covers every day all day.
	/// </summary>
	public class Schedule
	{
		[XmlArrayItem("Day")]
		public DayOfWeek[] Days = (DayOfWeek[])Enum.GetValues(typeof(DayOfWeek));
		public TimeSpan StartTime = TimeSpan.Zero;
		public TimeSpan EndTime = TimeSpan.Zero;

		public Schedule()
		{
		}

		public Schedule(TimeSpan startTime, TimeSpan endTime, params DayOfWeek[] days)
		{
			StartTime = startTime;
			EndTime = endTime;
			Days = days;
		}

		public bool Contains(DateTime time)
		{
			if (!new DayOfWeekMask(Days).IsActive(time.DayOfWeek))
				return false;
			TimeSpan t = time.TimeOfDay;
			if (StartTime < EndTime)
				return t >= StartTime && t < EndTime;
			return t >= StartTime || t < EndTime;
		}

		public override string ToString()
		{
			return "Schedule " + new DayOfWeekMask(Days).ToString() + StartTime + "-" + EndTime;
		}
	}
}
