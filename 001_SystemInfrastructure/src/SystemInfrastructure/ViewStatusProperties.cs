/*
 * Holds one camera's live view flags and derives a single view state from them. Every accessor
 * locks on the instance. Clone, XML writing and XML reading therefore each read or replace all
 * flags as one step with respect to the property setters. The monitor is reentrant, which lets
 * these locked methods call the locking properties without deadlocking.
 */
using System;
using System.Xml.Serialization;
using System.IO;

using AldeVex.Util;

namespace SystemInfrastructure
{
	/// <summary>
	/// Summary description for ViewStatusProperties.
	/// </summary>
	public class ViewStatusProperties : ICloneable
	{
		/// <summary>
		/// Both Ids start as Guid.Empty and every flag starts as false, so a new object reports
		/// Searching because it is not yet warm.
		/// </summary>
		private Guid mCameraID = Guid.Empty;
		private Guid mViewID = Guid.Empty;
		private bool mIsWarm = false;
		private bool mIsBadSignalState = false;
		private bool mIsInTransition = false;
		private bool mIsInKnownView = false;
		private bool mIsVerifyingView = false;
		private bool mIsFollowing = false;
		private bool mIsDisconnected = false;

		public ViewStatusProperties()
		{}

		public Guid CameraID
		{
			get
			{
				lock (this)
					return mCameraID;
			}
			set
			{
				lock (this)
					mCameraID = value;
			}
		}

		public Guid ViewID
		{
			get
			{
				lock (this)
					return mViewID;
			}
			set
			{
				lock (this)
					mViewID = value;
			}
		}
		
		public bool IsWarm
		{
			get
			{
				lock(this)
					return mIsWarm;
			}
			set 
			{
				lock(this)
					mIsWarm = value;
			}
		}

		public bool IsBadSignalState
		{
			get
			{
				lock(this)
					return mIsBadSignalState;
			}
			set 
			{
				lock(this)
					mIsBadSignalState = value;
			}
		}
		
		public bool IsInTransition
		{
			get
			{
				lock(this)
					return mIsInTransition;
			}
			set 
			{
				lock(this)
					mIsInTransition = value;
			}
		}

		public bool IsInKnownView
		{
			get
			{
				lock(this)
					return mIsInKnownView;
			}
			set 
			{
				lock(this)
					mIsInKnownView = value;
			}
		}

		public bool IsVerifyingView
		{
			get
			{
				lock(this)
					return mIsVerifyingView;
			}
			set 
			{
				lock(this)
					mIsVerifyingView = value;
			}
		}
		
		public bool IsFollowing
		{
			get 
			{
				lock (this)
					return mIsFollowing;
			}
			set 
			{
				lock (this)
					mIsFollowing = value;
			}
		}
	
		public bool IsDisconnected
		{
			get
			{
				lock (this)
					return mIsDisconnected;
			}
			set 
			{
				lock (this)
					mIsDisconnected = value;
			}
		}

		/// <summary>
		/// Checks run in priority order and the first match wins: disconnected, then bad signal,
		/// then following, then searching while not warm or in transition, then known view, then
		/// searching while verifying, and otherwise unknown view. For example, a warm camera that
		/// is both in transition and in a known view reports Searching.
		/// </summary>
		public CameraViewState ViewState
		{
			get 
			{
				lock (this)
				{
					if (IsDisconnected)
						return CameraViewState.Disconnected;
					if (IsBadSignalState)
						return CameraViewState.BadSignal;
					if (IsFollowing)
						return CameraViewState.Following;
					if (!IsWarm)
						return CameraViewState.Searching;
					if (IsInTransition)
						return CameraViewState.Searching;
			        if (IsInKnownView)
						return CameraViewState.KnownView;
					if (IsVerifyingView)
						return CameraViewState.Searching;
					
					return CameraViewState.UnknownView;
				}
			}			
			
			// The value is discarded because the state is always recomputed from the flags. Having
			// a setter lets XmlSerializer write ViewState, and reading it back changes nothing.
			set
			{
			}
		}
		
		public override bool Equals(object obj)
		{
			ViewStatusProperties comp = obj as ViewStatusProperties;
			if (comp != null)
			{
				// CameraID is checked first, then the view Id and all seven flags; any difference
				// gives false.
				if (CameraID.Equals(comp.CameraID))
				{
					if (ViewID.Equals(comp.ViewID) &&
						IsBadSignalState == comp.IsBadSignalState &&
						IsInKnownView == comp.IsInKnownView &&
						IsInTransition == comp.IsInTransition &&
						IsVerifyingView == comp.IsVerifyingView &&
						IsFollowing == comp.IsFollowing &&
						IsWarm == comp.IsWarm &&
						IsDisconnected == comp.IsDisconnected)
						return true;
				}
				return false;
			}
			else
				return false;
		}

		public override int GetHashCode()
		{
			// Only the two Ids feed the hash. Objects that differ only in their flags share a
			// hash, and Equals then tells them apart.
			return CameraID.GetHashCode() ^ ViewID.GetHashCode();
		}

		public object Clone()
		{
			// One lock around all the reads gives a clone whose flags all come from the same
			// moment, because no setter can run until the lock is released.
			lock (this)
			{
				ViewStatusProperties clone = new ViewStatusProperties();
				clone.CameraID = this.CameraID;
				clone.ViewID = this.ViewID;
				clone.IsWarm = this.IsWarm;
				clone.IsBadSignalState = this.IsBadSignalState;
				clone.IsInTransition = this.IsInTransition;
				clone.IsInKnownView = this.IsInKnownView;
				clone.IsVerifyingView = this.IsVerifyingView;
				clone.IsFollowing = this.IsFollowing;
				clone.IsDisconnected = this.IsDisconnected;

				return clone;
			}
		}

		public string WriteXMLString()
		{
			lock (this)
			{
				XmlSerializer writer = new XmlSerializer(typeof(ViewStatusProperties));
				StringWriter sw = new StringWriter();
				// Serializing under the lock keeps the written flags consistent with each other.
				writer.Serialize(sw,this);
				sw.Close(); 
				return sw.ToString();
			}
		}

		public void ReadXMLString(string xml)
		{
			lock (this)
			{
				XmlSerializer reader = new XmlSerializer(typeof(ViewStatusProperties));
				StringReader sr = new StringReader(xml);
				// Deserialization fills a separate object; only copying its values onto this one
				// changes shared state, and that copy happens under the lock.
				ViewStatusProperties temp = (ViewStatusProperties)reader.Deserialize(sr);
				sr.Close();

				CameraID = temp.CameraID;				
				ViewID = temp.ViewID;				
				IsWarm = temp.IsWarm;				
				IsBadSignalState = temp.IsBadSignalState;				
				IsInTransition = temp.IsInTransition;				
				IsInKnownView = temp.IsInKnownView;				
				IsVerifyingView = temp.IsVerifyingView;				
				IsFollowing = temp.IsFollowing;				
				IsDisconnected = temp.IsDisconnected;				
			}
		}

		public override string ToString()
		{
			return PropertyStringReflector.PropertiesToStrings(this, ",");
		}
	}
}
