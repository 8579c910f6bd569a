/*
 * Declares ResponseEmailPriority, whose default value 0 is NONE rather than a level. Also declares
 * an e-mail specification that adds addresses, subject, body, priority and an HTML flag.
 */
using System;


namespace SystemInfrastructure
{
	#region ResponseEmailPriority
	public enum ResponseEmailPriority 
	{
											NONE,
											HIGH,
											MEDIUM,
											LOW
	};
	#endregion

	public interface IResponseSpecificationEMail : IResponseSpecification
	{
		String From {get; set;}
		String To {get; set;}
		String Subject {get; set;}
		String Body {get; set;}
		ResponseEmailPriority Priority { get; set; }
		bool FormatInHtml { get; set; }
	}
}
