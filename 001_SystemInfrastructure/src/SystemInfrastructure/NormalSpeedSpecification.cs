using System;

namespace SystemInfrastructure
{
	public class NormalSpeedSpecification : VirtualObjectSpecification
	{
		/// <summary>
		/// Indicates that the given cutoff percentile value should be used
		/// </summary>
		/// 
		private bool mLowCutoffPercentileFlag;
		private bool mHighCutoffPercentileFlag;

		private double mLowCutoffPercentileValue;
		private double mHighCutoffPercentileValue;

		public NormalSpeedSpecification()
		{
		}

		/// <summary>
		/// Percentile values stay at zero until they are set through the properties.
		/// </summary>
		public NormalSpeedSpecification(bool lowCutoffPercentileFlag, bool highCutoffPercentileFlag)
		{
			LowCutoffPercentileFlag = lowCutoffPercentileFlag;
			HighCutoffPercentileFlag = highCutoffPercentileFlag;
		}	
		/// <summary>
		/// The percentile threshold used to determine the low end of the "normal" speeds
		/// </summary>
		/// 
		public double LowCutoffPercentileValue
		{
			get
			{
				return mLowCutoffPercentileValue;
			}
			set
			{
				mLowCutoffPercentileValue = value;
			}
		}

		/// <summary>
		/// The percentile threshold used to determine the high end of the "normal" speeds
		/// </summary>
		/// 
		public double HighCutoffPercentileValue
		{
			get
			{
				return mHighCutoffPercentileValue;
			}
			set
			{
				mHighCutoffPercentileValue = value;
			}
		}

		/// <summary>
		/// Indicates that the given cutoff percentile value should be used
		/// </summary>
		/// 
		public bool LowCutoffPercentileFlag
		{
			get
			{
				return mLowCutoffPercentileFlag;
			}
			set
			{
				mLowCutoffPercentileFlag = value;
			}
		}

		/// <summary>
		/// Indicates that the given cutoff percentile value should be used
		/// </summary>
		/// 
		public bool HighCutoffPercentileFlag
		{
			get
			{
				return mHighCutoffPercentileFlag;
			}
			set
			{
				mHighCutoffPercentileFlag = value;
			}
		}

		public override string ToString()
		{
			string s = "NormalSpeedSpecification ";
			s += this.LowCutoffPercentileValue.ToString() + " ";
			s += this.HighCutoffPercentileValue.ToString() + "\n";
			return s;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			NormalSpeedSpecification spec = obj as NormalSpeedSpecification;
			if (spec == null)
			{
				return false;
			}
			// Only the two values are compared; the flags are ignored, so specs that differ only
			// in flags compare equal.
			if (spec.LowCutoffPercentileValue != this.LowCutoffPercentileValue)
			{
				return false;
			}
			if (spec.HighCutoffPercentileValue != this.HighCutoffPercentileValue)
			{
				return false;
			}
			return true;
		}

		public static bool operator ==(NormalSpeedSpecification spec1, NormalSpeedSpecification spec2)
		{
			return object.Equals(spec1, spec2);
		}

		public static bool operator !=(NormalSpeedSpecification spec1, NormalSpeedSpecification spec2)
		{
			return !object.Equals(spec1, spec2);
		}

		public override int GetHashCode()
		{
			// Truncates the low percentile, so 12.9 and 12.1 share hash 12.
			return (int)this.LowCutoffPercentileValue;
		}
	}
}
