/*
 * Declares the instant-message service enum, whose default value 0 is its UNKNOWN member. Also
 * declares a specification that adds the service, SiginName, Password, ContactName and ImMessage;
 * all of these except the service are strings.
 */
using System;

namespace SystemInfrastructure
{
	#region ResponseInstantMessageService
	public enum ResponseInstantMessageService
	{
		ResponseInstantMessageService_UNKNOWN,
		ResponseInstantMessageService_MSNMESSENGER,
		ResponseInstantMessageService_AOLMESSENGER
	}
	#endregion


	public interface IResponseSpecificationInstantMessage : IResponseSpecification 
	{
		ResponseInstantMessageService ImService {get; set;}
		String SiginName {get; set;}
		String Password {get; set;}
		String ContactName {get; set;}
		String ImMessage {get; set;}
	}

}
