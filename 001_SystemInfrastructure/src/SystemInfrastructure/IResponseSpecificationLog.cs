/*
 * Log specification that adds only a Message string to the base.
 */
using System;


namespace SystemInfrastructure
{
	public interface IResponseSpecificationLog : IResponseSpecification
	{
		String Message {get; set;}
	}
}
