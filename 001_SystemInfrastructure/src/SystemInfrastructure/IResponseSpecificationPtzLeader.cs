/*
 * Declares ResponseState, whose default value 0 is ResponseState_UNKNOWN. Also declares a leader
 * specification that names its follower by string Guid and computer name, and adds a go-home flag,
 * an int Priority and double MinTime and MaxTime.
 */
using System;

namespace SystemInfrastructure
{
	#region ResponseState (Ennumeration)
	public enum ResponseState
	{
		ResponseState_UNKNOWN,
		ResponseState_IMMEDIATE,
		ResponseState_START,
		ResponseState_STOP
	};

	#endregion

	public interface IResponseSpecificationPtzLeader : IResponseSpecification
	{
		String FollowerGuid { get; set;}
		String FollowerComputerName { get; set;}

		bool FollowerShouldGoHomeAfterwards {get; set;}

		int Priority {get; set;}

		double MaxTime {get; set;}
		
		double MinTime {get; set;}
	}
}
