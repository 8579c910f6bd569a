/*
 * Send-file specification that adds only a FileName string to the base.
 */
using System;

namespace SystemInfrastructure
{
	public interface IResponseSpecificationSendFile : IResponseSpecification
	{
		String FileName { get; set;}
	}
}
