/*
 * Contract for a named response, with a read-only Guid Id and ResponseTypes and a settable untyped
 * ArrayList of specifications.
 */
using System;
using System.Collections;

namespace SystemInfrastructure
{
	public interface IResponseDefinition
	{
		Guid Id { get; }
		String Name { get; set; }
		ResponseType[] ResponseTypes { get; }
		ArrayList ResponseSpecifications { get; set; }
	}
}
