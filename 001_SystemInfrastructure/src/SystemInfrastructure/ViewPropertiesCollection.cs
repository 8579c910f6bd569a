using System;
using System.Collections;
namespace SystemInfrastructure
{
	/// <summary>
	/// Represents a collection of ViewProperties
	/// </summary>
	public class ViewPropertiesCollection : CollectionBase
	{
		/// <summary>
		/// Indexer to get ViewProperties item from the collection.
		/// </summary>
		public ViewProperties this[int index]
		{
			// The cast throws InvalidCastException only if a non-ViewProperties item got in; Add
			// and the setter accept only ViewProperties, so List holds only them.
			get { return( (ViewProperties) List[index] ); }
			// Index must lie within Count; replacing an item never grows the list.
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		public void Add( ViewProperties value )
		{
			List.Add( value );
		}

		/// <summary>
		/// Copies the elements of the <see cref="ViewPropertiesCollection"/> to an <see cref="Array"/>, 
		/// starting at a particular index.
		/// </summary>
		public void CopyTo(Array target, int index)
		{
			((ICollection)List).CopyTo(target,index);
		}
	}
}
