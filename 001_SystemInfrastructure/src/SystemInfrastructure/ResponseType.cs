using System;

namespace SystemInfrastructure
{
	#region ResponseType (Enumeration Type)
	/// <summary>
	/// Values are numbered from zero in declaration order; UNKNOWN is the default, and inserting
	/// members shifts every later stored value.
	/// </summary>
	public enum ResponseType {
								ResponseType_UNKNOWN,
								ResponseType_NOACTION, 
								ResponseType_LOG, 
								ResponseType_PROPAGATE,
								ResponseType_SEARCHFOREVENT,
								ResponseType_RELAY,
								ResponseType_ALERT,
								ResponseType_SENDFILE,
								ResponseType_LAUNCHAPPLICATION,
								ResponseType_CHECKLIST,
								ResponseType_SIGNALREMOTE,
								ResponseType_RS232,
								ResponseType_EMAIL,
								ResponseType_PAGE,
								ResponseType_INSTANTMESSAGE,
								ResponseType_SMS,			// Short Message Service (e.g., text message on cell phone)
								ResponseType_SCENARIOEVENT,
								ResponseType_LEADERFOLLOWER		// Create a leader and assign to a follower
							  };
	#endregion
}
