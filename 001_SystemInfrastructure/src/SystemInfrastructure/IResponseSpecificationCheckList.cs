/*
 * Checklist specification that adds a recipient and a string array of items.
 */
using System;


namespace SystemInfrastructure
{
	public interface IResponseSpecificationCheckList : IResponseSpecification
	{
		String CheckListRecipient {get; set; }
		String[] ItemList {get; set;}
	}
}
