/*
 * Abstract base for target specifications, registered with XmlSerializer for its subclasses, whose
 * default equality is by runtime type alone.
 */
using System;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	[XmlInclude(typeof(MinSizeTargetSpecification)),
	 XmlInclude(typeof(SpeedTargetSpecification)),
	 XmlInclude(typeof(MaxSizeTargetSpecification)),
	 XmlInclude(typeof(MaxSizeChangeTargetSpecification)),
	 XmlInclude(typeof(SalienceTargetSpecification)),
	 XmlInclude(typeof(LongevityTargetSpecification)),
	 XmlInclude(typeof(TrajectoryTargetSpecification)),
	 XmlInclude(typeof(ClassificationTargetSpecification)),
	 XmlInclude(typeof(StationaryClassificationTargetSpecification)),
	 XmlInclude(typeof(ColorTargetSpecification)),
	 XmlInclude(typeof(ColorTargetSpecification)),
	 XmlInclude(typeof(SizeTargetSpecification))]
	public abstract class TargetSpecification 
	{
		/// <summary>
		/// Subclasses that do not override this, such as MaxSizeTargetSpecification, compare equal
		/// whenever their types match, whatever their fields hold.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			if (this == null)
			{
				return false;
			}
			return true;
		}

		public static bool operator ==(TargetSpecification spec1, TargetSpecification spec2)
		{
			// Casting to object keeps the null test from calling this operator again.
			if ((object)spec1 == null)
				return (object)spec2 == null;

			return spec1.Equals(spec2);
		}

		public static bool operator !=(TargetSpecification spec1, TargetSpecification spec2)
		{
			if ((object)spec1 == null)
				return (object)spec2 != null;

			return !spec1.Equals(spec2);
		}

		/// <summary>
		/// Every instance hashes to 1, which matches type-only equality.
		/// </summary>
		public override int GetHashCode()
		{
			return 1;
		}
	}

}
