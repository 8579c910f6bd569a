/*
 * Alert specification that adds a recipient, message, sound, an acknowledgement flag and a
 * settable untyped ArrayList of handling types.
 */
using System;
using System.Collections;


namespace SystemInfrastructure
{

	public interface IResponseSpecificationAlert : IResponseSpecification
	{
		String AlertRecipient {get; set;}
		String AlertMessage {get; set;}
		String AlertSound {get; set;}
		bool   RequiresAcknowledgement {get; set;}
		ArrayList  AlertHandlingType {get; set;}
	}
}
