/*
 * Defines the read-only shape of a sensor rule, which ties an event specification, schedule and
 * response to a view and an assignee, plus a source that takes in such rules.
 */
using System;
using System.Xml.Serialization ;

namespace SensorInfrastructure
{
	public interface ISensorRule	
	{
        Guid Id {get;}
		Guid ViewId {get;}
        SystemInfrastructure.EventSpecification Event {get;}
		SystemInfrastructure.Util.Schedule Schedule {get;}
        SystemInfrastructure.ResponseDefinition Response {get;}
        Guid RuleAssignee {get;}
        bool RuleActive {get;}
        string Name {get;}
	}

	public interface IRuleConsumingEventSource
	{
		void AddEventSpecificationFromRule(ISensorRule rule);
	}
}
