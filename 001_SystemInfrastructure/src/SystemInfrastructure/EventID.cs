using System;

namespace SystemInfrastructure
{
	/// <summary>
	/// Identifies an event specification; two IDs are equal when their Guids are.
	/// </summary>
	public struct EventID
	{
		public Guid Id;

		public EventID(Guid id)
		{
			Id = id;
		}

		public override bool Equals(object obj)
		{
			return obj is EventID && ((EventID)obj).Id == Id;
		}

		public static bool operator ==(EventID id1, EventID id2)
		{
			return id1.Id == id2.Id;
		}

		public static bool operator !=(EventID id1, EventID id2)
		{
			return id1.Id != id2.Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public override string ToString()
		{
			return Id.ToString();
		}
	}
}
