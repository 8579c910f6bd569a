/*
 * Scenario-event specification that adds only a Description string to the base.
 */
using System;


namespace SystemInfrastructure
{
	public interface IResponseSpecificationScenarioEvent : IResponseSpecification
	{
		String Description {get; set;}
	}
}
