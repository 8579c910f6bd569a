/*
 * Declares Recurrence, whose default value 0 is NONE, and the base specification interface that
 * every IResponseSpecification interface here extends. ResponseType and EventSnapShots have only
 * getters, so neither can be replaced through this interface.
 */
using System;
using System.Collections;

namespace SystemInfrastructure
{

	#region Recurrence (Enumeration)
	public enum Recurrence {
											NONE,
											DAILY,
											WEEKLY
	};
	#endregion

	public interface IResponseSpecification
	{
		// ID
		String  Name {get; set;}

		// Type of response
		ResponseType ResponseType {get;}

		// Generic response properties
		bool SaveSnapShots { get; set; }
		bool MarkupPrimitive { get; set; }
		bool MarkupDiscriminator { get; set; }
		ArrayList EventSnapShots { get;	}

	}
}
