/*
 * Application-launch specification that adds Command and Arguements strings to the base
 * specification.
 */
using System;


namespace SystemInfrastructure
{
	public interface IResponseSpecificationLaunchApplication : IResponseSpecification
	{
		String Command {get; set;}
		String Arguements {get; set;}
	}
}
