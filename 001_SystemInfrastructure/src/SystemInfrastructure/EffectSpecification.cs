/*
 * Defines effect specifications that XmlSerializer can read and write through the abstract base,
 * each with its own equality. The base and the no-effect kind treat any two instances of the same
 * runtime type as equal, while the gross-change kind also compares its ordered list of event
 * types. Every == and != routes through object.Equals, which handles nulls and then calls the
 * virtual Equals, so the most derived comparison applies even when both variables are typed as the
 * base.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	/// <summary>
	/// XmlInclude lets a member typed as EffectSpecification serialize and deserialize as either
	/// subclass.
	/// </summary>
	[XmlInclude(typeof(NoEffectSpecification)),
	 XmlInclude(typeof(GrossChangeEffectSpecification))]
	public abstract class EffectSpecification 
	{
		/// <summary>
		/// Equality is by runtime type alone, so two distinct NoEffectSpecification objects are
		/// equal, but a no-effect and a gross-change object are not.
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

		public static bool operator ==(EffectSpecification spec1, EffectSpecification spec2)
		{
			// Either side may be null.
			return object.Equals(spec1, spec2);
		}

		public static bool operator !=(EffectSpecification spec1, EffectSpecification spec2)
		{
			return !object.Equals(spec1, spec2);
		}

		/// <summary>
		/// A constant hash keeps equal objects hashing alike, since equality here ignores all
		/// state.
		/// </summary>
		public override int GetHashCode()
		{
			return 1;
		}
	}

	public class NoEffectSpecification : EffectSpecification
	{
		public override string ToString()
		{
			return "NoEffectSpecification \n";
		}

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

		public static bool operator ==(NoEffectSpecification spec1, NoEffectSpecification spec2)
		{
			return object.Equals(spec1, spec2);
		}

		public static bool operator !=(NoEffectSpecification spec1, NoEffectSpecification spec2)
		{
			return !object.Equals(spec1, spec2);
		}

		public override int GetHashCode()
		{
			return 1;
		}
	}

	public class GrossChangeEffectSpecification : EffectSpecification
	{
		/// <summary>
		/// Ordered list of event types; both order and duplicates count in Equals.
		/// </summary>
		private ArrayList mGrossChangeEvents = new ArrayList();

		public GrossChangeEffectSpecification()
		{
		}

		public GrossChangeEffectSpecification(params Shared.GrossChangeEventType[] events)
		{
			foreach (Shared.GrossChangeEventType gce in events)
			{
				mGrossChangeEvents.Add(gce);
			}
		}

		public void Add(params Shared.GrossChangeEventType[] events)
		{
			foreach (Shared.GrossChangeEventType gce in events)
			{
				mGrossChangeEvents.Add(gce);
			}
		}

		public void Clear()
		{
			mGrossChangeEvents.Clear();
		}

		/// <summary>
		/// The getter builds a new array on each call, so changing that array leaves the list
		/// untouched; the setter replaces the whole contents.
		/// </summary>
		public Shared.GrossChangeEventType[] GrossChangeEvents
		{
			get
			{
				return (Shared.GrossChangeEventType[]) mGrossChangeEvents.ToArray(typeof(Shared.GrossChangeEventType));
			}
			set
			{
				mGrossChangeEvents.Clear();
                mGrossChangeEvents.AddRange(value);
			}
		}

		/// <summary>
		/// For events A and B this yields "GrossChangeEffectSpecification: A,B," with a trailing
		/// comma, then a newline.
		/// </summary>
		public override string ToString()
		{
			string ret = "GrossChangeEffectSpecification: ";
			foreach (Shared.GrossChangeEventType e in mGrossChangeEvents)
			{
				ret += e.ToString() + ",";
			}
			ret += "\n";
			return ret;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			GrossChangeEffectSpecification spec = obj as GrossChangeEffectSpecification;
			if (spec == null)
			{
				return false;
			}
			
			//  make sure the stack of gross change effects is the same size.
			if (spec.mGrossChangeEvents.Count != this.mGrossChangeEvents.Count)
			{
				return false;
			}

			// Compared pairwise by index, so [A, B] and [B, A] are unequal even though they hold
			// the same events.
			for (int i=0; i<this.mGrossChangeEvents.Count; i++)
			{
				Shared.GrossChangeEventType e1 = (Shared.GrossChangeEventType)spec.mGrossChangeEvents[i];
				Shared.GrossChangeEventType e2 = (Shared.GrossChangeEventType)this.mGrossChangeEvents[i];
				if(e1 != e2)
					return false;
			}
			return true;
		}

		public static bool operator ==(GrossChangeEffectSpecification spec1, GrossChangeEffectSpecification spec2)
		{
			return object.Equals(spec1, spec2);
		}

		public static bool operator !=(GrossChangeEffectSpecification spec1, GrossChangeEffectSpecification spec2)
		{
			return !object.Equals(spec1, spec2);
		}

		/// <summary>
		/// Equal lists have equal counts, so the count is a valid, if coarse, hash.
		/// </summary>
		public override int GetHashCode()
		{
			return this.mGrossChangeEvents.Count;
		}
	}
}
