using System;

namespace SystemInfrastructure
{
	public class NormalWidthSpecification : VirtualObjectSpecification
	{
		/// <summary>
		/// Indicates that the given cutoff percentile value should be used
		/// </summary>
		/// 
		private bool mLowCutoffPercentileFlag;
		private bool mHighCutoffPercentileFlag;

		private double mLowCutoffPercentileValue;
		private double mHighCutoffPercentileValue;

		public NormalWidthSpecification()
		{
		}

		/// <summary>
		/// Percentile values stay at zero until they are set through the properties.
		/// </summary>
		public NormalWidthSpecification(bool lowCutoffPercentileFlag, bool highCutoffPercentileFlag)
		{
			LowCutoffPercentileFlag = lowCutoffPercentileFlag;
			HighCutoffPercentileFlag = highCutoffPercentileFlag;
		}	
		/// <summary>
		/// The percentile threshold used to determine the low end of the "normal" widths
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
		/// The percentile threshold used to determine the high end of the "normal" widths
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
			string s = "NormalWidthSpecification ";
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
			NormalWidthSpecification spec = obj as NormalWidthSpecification;
			if (spec == null)
			{
				return false;
			}
			// Only the two values are compared; the flags are ignored.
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

		public static bool operator ==(NormalWidthSpecification spec1, NormalWidthSpecification spec2)
		{
			return object.Equals(spec1, spec2);
		}

		public static bool operator !=(NormalWidthSpecification spec1, NormalWidthSpecification spec2)
		{
			return !object.Equals(spec1, spec2);
		}

		public override int GetHashCode()
		{
			// Truncates the low percentile; equal specs still get equal hashes.
			return (int)this.LowCutoffPercentileValue;
		}
	}
}
