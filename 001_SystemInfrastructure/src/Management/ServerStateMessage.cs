/*
 * Pairs a ServerState with the DateTime it was entered and renders both as text; the parameterless
 * constructor leaves the default enum value and DateTime.MinValue.
 */
using System;

namespace Management
{
	public class ServerStateMessage
	{
		#region fields
		#region private
		private ServerState mServerState;
		private DateTime mTimeInState;
		#endregion
		#endregion

		#region methods
		#region constructors
		public ServerStateMessage()										{}
		public ServerStateMessage(ServerState state, DateTime time)		{	mServerState = state;
																			mTimeInState = time;	}
		#endregion

		#region accessors
		public ServerState State
		{
			get { return mServerState; }
			set { mServerState = value; }
		}

		public DateTime Time
		{
			get { return mTimeInState; }
			set { mTimeInState = value; }
		}
		#endregion

		#region overridables
		public override string ToString()
		{
			// ToLocalTime treats Utc and Unspecified times as UTC and converts them to the local
			// zone.
			return mServerState + " since " + mTimeInState.ToLocalTime();
		}
		#endregion

		#endregion
	}
}
