using System;
using System.ComponentModel;
using System.Collections;
using System.Xml.Serialization;
using AldeVex.VEW;
using AldeVex.VEW.Client;

namespace AldeVex.Ptz
{
	/// <summary>
	/// A collection of CalibrationPoints grouped together.  It implements 
	/// IBindingList and ICollection so that the collection can be wired into
	/// the UI with BindingSource.
	/// </summary>
	[Serializable]
	public class CalibrationPointCollection : CollectionBase, IBindingList 
	{
		/// <summary>
		/// Goes up on Add and Insert and never goes down on Remove, so it can exceed Count. Insert
		/// also passes through OnInsertComplete, which adds to it again.
		/// </summary>
		private int mTotalNumberOfPoints; // The number that have been added since initialization or since last serialization
		private int mCurrentPosition = 0;

		public Matrix Pan, Tilt, Zoom;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CalibrationPointCollection()
		{
			mTotalNumberOfPoints = 0;
		}

		/// <summary>
		/// Return the number of calibration points that are in 'active' state
		/// and will be used to calculate the results of the calibration.
		/// </summary>
		/// <returns>Number of active calibration points.</returns>
		public int CountActive()
		{
			// Walks the collection with the shared cursor, so afterwards CurrentPosition points at
			// the last item, not where it was before.
			int count = 0;
			
			// An empty collection clamps the cursor to 0 and CurrentPoint is null, so the count is
			// 0.
			this.CurrentPosition = 0;
			if (this.CurrentPoint == null)
				return 0;
			
			if (this.CurrentPoint.Active)
				count++;

			while (this.CurrentNext())
			{
				if (this.CurrentPoint.Active)
					count++;
			}
			
			return count;
		}
	
		#region ICollection interface - all CollectionBase types get this for free

		#region IsSynchronized
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region SyncRoot
		public virtual object SyncRoot
		{
			get
			{
				return base.List.SyncRoot;
			}
		}
		#endregion

		#region CopyTo
		public virtual void CopyTo(CalibrationPoint[] array, int index)
		{
			base.List.CopyTo(array, index);
		}
		#endregion

		#endregion

		#region IList interface - all CollectionBase types get this for free

		#region IsFixedSize
		public virtual bool IsFixedSize
		{
			get 
			{
				return false;
			}
		}
		#endregion

		#region IsReadOnly
		public virtual bool IsReadOnly
		{
			get 
			{
				return false;
			}
		}
		#endregion

		#region indexer property for direct access
		/// <summary>
		/// Derivation of IList interface - all CollectionBase types get this for free
		/// 
		/// Virtual - Most if not all collections will want to apply specific data integrity
		/// rules when inserting items into the collection by index.
		/// 
		/// Indexer into collection (shorthand for myCollection.List[index])
		/// List is an explicit interface.  List takes precedence over using
		/// base methods in the CollectionBase derivation.
		/// </summary>
		public new virtual CalibrationPoint this[int index]
		{
			// Any failure, including an out-of-range index, is rethrown as a plain Exception with
			// the index in the message, so callers cannot catch ArgumentOutOfRangeException here.
			get 
			{
				try
				{
					return (CalibrationPoint)base.List[index];
				}
				catch (Exception ex)
				{
					throw new Exception("Calibration point, get with index " + index.ToString() + ".\n\n" + ex.ToString());
				}
			}
			set
			{
				try
				{
					base.List[index] = value;
				}
				catch (Exception ex)
				{
					throw new Exception("Calibration point, set with index " + index.ToString() + ".\n\n" + ex.ToString());
				}
			}
		}
		#endregion

		#region method for strong typing (to avoid the object conversions in the base class implementations)
		/// <summary>
		/// Derivation of IList interface - all CollectionBase types get this for free.
		/// 
		/// Virtual - In almost all cases I would want to override each of these to write
		/// side effect code or return specific typed data rather than object data.
		/// 
		/// List is an explicit interface.  List takes precedence over using
		/// base methods in the CollectionBase derivation.
		/// </summary>
		public new virtual int Add(CalibrationPoint to_add)
		{
			mTotalNumberOfPoints++;
			return base.List.Add(to_add);
		}

		public virtual bool Contains(CalibrationPoint pt)
		{
			return base.List.Contains(pt);
		}

		public virtual int IndexOf(CalibrationPoint pt)
		{
			return base.List.IndexOf(pt);
		}

		public virtual void Insert(int index, CalibrationPoint pt)
		{
			mTotalNumberOfPoints++;
			base.List.Insert(index, pt);
		}

		public virtual void Remove(CalibrationPoint pt)
		{
			base.List.Remove(pt);
		}
		#endregion

		#endregion
	
		#region current position into collection

		// Force setting within array boundaries only
		public int CurrentPosition
		{
			get { return mCurrentPosition; }
			set 
			{ 
				// Clamps into the range 0 to Count-1. With Count 0 the second branch would give
				// -1, but the first branch catches 0 and sets 0 before that.
				if (value <= 0)
					mCurrentPosition = 0;
				else if (value >= this.Count)
					mCurrentPosition = this.Count-1;
				else
					mCurrentPosition = value;
			}
		}

		public CalibrationPoint CurrentPoint
		{
			get
			{
				if (this.Count == 0)
					return null;
				else
					return this[this.CurrentPosition];
			}
		}

		/// <summary>
		/// Moves forward only while a next item exists; it returns false at the end and leaves the
		/// cursor on the last item.
		/// </summary>
		public bool CurrentNext()
		{
			if (this.CurrentPosition + 1 < this.Count)
			{
				this.CurrentPosition++;
				return true;
			}
			else
				return false;
		}

		public bool CurrentPrev()
		{
			if (this.CurrentPosition > 0)
			{
				this.CurrentPosition--;
				return true;
			}
			else
				return false;
		}
		#endregion

		#region other custom methods

		public CalibrationPoint AddNew()
		{
			return (CalibrationPoint)((IBindingList)this).AddNew();
		}

		#endregion

		#region IBindingList Members

		/// <summary>
		/// Creates a new object to be inserted into the collection, and forces a
		/// ListChanged event to be generated.
		/// </summary>
		/// <returns></returns>
		object IBindingList.AddNew()
		{
			// The new point comes from the default constructor, so it starts inactive with X and Y
			// at 0. OnInsertComplete raises the ItemAdded event.
			CalibrationPoint newOne = new CalibrationPoint();
			this.List.Add(newOne);
			return newOne;
		}

		/// <summary>
		/// Generate an event that the list has been changed 
		/// </summary>
		/// <param name="ev"></param>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
				onListChanged(this,ev);
		}

		/// <summary>
		/// Clear all events in collection.  This overrides the CollectionBase.OnClear and
		/// sends a particular CollectionBase.CollectionChanged event.
		/// </summary>
		protected override void OnClear()
		{
			// The ListChanged Reset here fires before the items are cleared, and OnClearComplete
			// fires a second Reset with index -1 after they are gone.
			mCurrentPosition=0;
			base.OnClear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0)); 
		}

		ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset,-1);   
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent); 
		}

		protected override void OnInsertComplete(int index, object value)
		{
			mTotalNumberOfPoints++;
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index)); 
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			// Reassigns the cursor to itself so the setter clamps it when the last item was
			// removed. For example, a cursor at 4 with 4 items left becomes 3.
			this.CurrentPosition = mCurrentPosition;
			base.OnRemoveComplete(index, value);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index)); 
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			//Fires ListChanged event if an object in the list has been updated
			if (oldValue != newValue)
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index)); 
		}

		bool IBindingList.AllowEdit
		{
			get { return true; }
		}

		bool IBindingList.AllowNew
		{
			get { return true; }
		}

		bool IBindingList.AllowRemove
		{
			get { return true; }
		}

		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}

		ListChangedEventHandler onListChanged;
		public event ListChangedEventHandler ListChanged
		{
			add { onListChanged += value; }
			remove { onListChanged -= value; }
		}

		#endregion

		#region Not Implemented IBindingList members

		//Composite methods inapplicable to non DataView collections
		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		//Methods for sorting -- not supported
		bool IBindingList.IsSorted
		{
			get { throw new NotSupportedException(); }
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { throw new NotSupportedException(); }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { throw new NotSupportedException(); }
		}

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
