/*
 * Declares a fixed set of Windows performance counters as static fields and wraps
 * System.Diagnostics to define, query and open them. Each Counter holds a category, counter name,
 * counter type and an instance-name regex. The static helpers find counters through a reflection
 * helper, check which ones exist on a machine, and create or delete whole categories, so defining
 * counters rewrites the entire category. Opening a counter goes through Counter.GetInstance, which
 * caches one PerformanceCounterInstance per instance name, and per machine for remote reads.
 * Values are then read or written through RawValue on that instance.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace AldeVex.VEW
{
	/// <summary>
	/// Performance counters.
	/// </summary>
	public class PerformanceCounters
	{
		/// <summary>
		/// Category shared by the two sensor counters; the forensic counters use the next one, and
		/// both categories share one help text.
		/// </summary>
		public static readonly string AldeVexVPUCategoryName = "AldeVex VEW Intelligent Sensor Engine";
		public static readonly string AldeVexForensicCategoryName = "AldeVex Forensics Storage";
		public static readonly string AldeVexCategoryHelp = "Performance counters for AldeVex software.";
		
		/// <summary>
		/// NumberOfItems32 holds a plain instantaneous value, so whatever is written to RawValue is
		/// what readers see, with no rate calculation by the system.
		/// </summary>
		public static readonly ICounter SensorFrameRate = new Counter(PerformanceCounters.AldeVexVPUCategoryName,
			PerformanceCounters.AldeVexCategoryHelp, "Sensor frame rate",
			"Rate, in frames per thousand seconds, of sensor processing.",
			PerformanceCounterType.NumberOfItems32);
		
		public static readonly ICounter SensorLatency = new Counter(PerformanceCounters.AldeVexVPUCategoryName,
			PerformanceCounters.AldeVexCategoryHelp, "Sensor latency",
			"Latency, in milliseconds, of sensor processing.",
			PerformanceCounterType.NumberOfItems32);
		
		public static readonly ICounter ForensicPrimitiveStreamBitrate = new Counter(PerformanceCounters.AldeVexForensicCategoryName, 
			PerformanceCounters.AldeVexCategoryHelp, "Forensic primitive stream bitrate", 
			"Bitrate, in kilobits per second, of forensic primitive stream.",
			PerformanceCounterType.NumberOfItems32);
		
		public static readonly ICounter ForensicVideoStreamBitrate = new Counter(PerformanceCounters.AldeVexForensicCategoryName, 
			PerformanceCounters.AldeVexCategoryHelp, "Forensic video stream bitrate",
			"Bitrate, in kilobits per second, of forensic video stream.",
			PerformanceCounterType.NumberOfItems32);
		
		/// <summary>
		/// Points at a SQL Server category rather than one of this class's own; the filter
		/// "objectstore" is an unanchored regex, so GetInstanceNames keeps any instance whose name
		/// contains that text.
		/// </summary>
		public static readonly ICounter ServerDatabaseSize = new Counter(
			"MSSQL$OBVSERVER:Databases",
			"This defines a Database manager object for SQL Server",
			"Data File(s) Size (KB)",
			"The cumulative size of all the data files in the database.",
			PerformanceCounterType.NumberOfItems32,
			"objectstore");
		
		/// <summary>
		/// Reads the system Process category; the 64-bit type fits a byte count beyond the 32-bit
		/// range. Under Regex.IsMatch the filter "Sensor.*" acts like "Sensor": "MySensor" and
		/// "Sensor2" both match, while "sensor" does not because matching is case-sensitive.
		/// </summary>
		public static readonly ICounter SensorWorkingSet = new Counter("Process", 
			"The Process performance object consists of counters that monitor running application program and system processes.  All the threads in a process share the same address space and have access to the same data.",
			"Working Set",
			"Working Set is the current size, in bytes, of the Working Set of this process. The Working Set is the set of memory pages touched recently by the threads in the process. If free memory in the computer is above a threshold, pages are left in the Working Set of a process even if they are not in use.  When free memory falls below a threshold, pages are trimmed from Working Sets. If they are needed they will then be soft-faulted back into the Working Set before leaving main memory.",
			PerformanceCounterType.NumberOfItems64,
			"Sensor.*");

		/// <summary>
		/// Reads the MSMQ queue category; the filter keeps instance names that contain the
		/// lowercase text "forensic".
		/// </summary>
		public static readonly ICounter MessageQueueSize = new Counter("MSMQ Queue",
			"Message statistics for the selected Message Queuing queue",
			"Messages in Queue",
			"The total number of Message Queuing messages that currently reside in the selected queue. For the Computer Queues instance, this counter represents the dead-letter queue.",
			PerformanceCounterType.NumberOfItems32,
			"forensic");

		public static readonly ICounter ForensicPrimitiveWriterLatency = new Counter(PerformanceCounters.AldeVexForensicCategoryName,
			PerformanceCounters.AldeVexCategoryHelp, "Forensic primitive writer latency",
			"Latency, in milliseconds, of forensic primitive writer.",
			PerformanceCounterType.NumberOfItems32);

		public static readonly ICounter ForensicVideoWriterLatency = new Counter(PerformanceCounters.AldeVexForensicCategoryName,
			PerformanceCounters.AldeVexCategoryHelp, "Forensic video writer latency",
			"Latency, in milliseconds, of forensic video writer.",
			PerformanceCounterType.NumberOfItems32);
		
		public static readonly ICounter ForensicPrimitiveWriterQueueCount = new Counter(PerformanceCounters.AldeVexForensicCategoryName,
			PerformanceCounters.AldeVexCategoryHelp, "Forensic primitive writer queue count",
			"Size of forensic primitive writer queue.",
			PerformanceCounterType.NumberOfItems32);

		public static readonly ICounter ForensicVideoWriterQueueCount = new Counter(PerformanceCounters.AldeVexForensicCategoryName,
			PerformanceCounters.AldeVexCategoryHelp, "Forensic video writer queue count",
			"Size of forensic video writer queue.",
			PerformanceCounterType.NumberOfItems32);

		/// <summary>
		/// Gets all counters.
		/// </summary>
		public static ICounter[] GetAllCounters()
		{
			// The helper's result is cast straight to ICounter[], so it must return an array of
			// that exact runtime type or the cast throws; its order decides which counter
			// GetCounter finds first.
			return (ICounter[])Util.ReflectionUtil.GetPublicStaticFields(typeof(PerformanceCounters), typeof(PerformanceCounters.ICounter));
		}
		
		/// <summary>
		/// Gets the defined counters.
		/// </summary>
		public static ICounter[] GetDefinedCounters()
		{
			// An empty category name is the wildcard in the three-argument overload, so this asks
			// about every counter on the local machine.
			return GetDefinedCounters(string.Empty);
		}
		
		/// <summary>
		/// Gets the defined counters.
		/// </summary>
		public static ICounter[] GetDefinedCounters(string categoryName)
		{
			// "." names the local machine for the System.Diagnostics calls further down.
			return GetDefinedCounters(categoryName, ".");
		}
		
		/// <summary>
		/// Gets the defined counters.
		/// </summary>
		public static ICounter[] GetDefinedCounters(string categoryName, string machineName)
		{
			ICounter[] all = GetAllCounters();
			ArrayList l = new ArrayList();
			foreach (ICounter c in all)
			{
				// An empty categoryName matches every counter; otherwise the comparison is exact
				// and case-sensitive, and a null categoryName matches nothing, giving an empty
				// array.
				if ((categoryName == c.CategoryName) || (categoryName == string.Empty))
				{
					// IsDefined queries the machine, so each counter here costs a lookup; a
					// counter is kept only when both its category and its counter name exist
					// there.
					if (c.IsDefined(machineName))
						l.Add(c);
				}
			}
			return (ICounter[])l.ToArray(typeof(ICounter));
		}
		
		/// <summary>
		/// Gets the specified counter.
		/// </summary>
		public static ICounter GetCounter(string counterName)
		{
			// Linear scan by exact, case-sensitive CounterName across both categories and the
			// system ones; the first match wins.
			ICounter[] all = GetAllCounters();
			foreach (ICounter c in all)
				if (c.CounterName == counterName)
					return c;
			// Unknown names throw instead of returning null, so the string overload of
			// DefineCounters fails before any category is touched.
			throw new ArgumentException(string.Format("No counter exists with name \"{0}\".", counterName));
		}
		
		/// <summary>
		/// Defines the counters.
		/// </summary>
		public static void DefineCounters(params ICounter[] counters)
		{
			// An empty call does nothing; without this, counters[0] below would throw.
			if (counters.Length == 0)
				return;
			// Existing definitions are read before the delete because a category cannot gain
			// counters once created; the only way is to delete it and recreate it with the full
			// list. Every counter passed is created in the category of the first one, with that
			// one's help text.
			ICounter[] definedCounters = GetDefinedCounters(counters[0].CategoryName);
			UndefineCategory(counters[0].CategoryName);
			ArrayList l = new ArrayList();
			// Example: if the category holds A and B and the call passes B and C, the list becomes
			// A, B from the existing entries, then C; B from the call is skipped as a duplicate
			// name. Only counters declared in this class are carried over, so any other counter in
			// the category disappears when it is recreated.
			foreach (ICounter c in definedCounters)
				l.Add(c.CreationData);
			foreach (ICounter c2 in counters)
			{
				bool found = false;
				foreach (CounterCreationData c3 in l)
				{
					if (c3.CounterName == c2.CounterName)
					{
						found = true;
						break;
					}
				}
				if (!found)
					l.Add(c2.CreationData);
			}
			// The old category is already gone at this point, so if Create throws, no category of
			// that name is left defined.
			PerformanceCounterCategory.Create(counters[0].CategoryName, counters[0].CategoryHelp, new CounterCreationDataCollection((CounterCreationData[])l.ToArray(typeof(CounterCreationData))));
		}
		
		/// <summary>
		/// Defines the counters.
		/// </summary>
		public static void DefineCounters(params string[] counterNames)
		{
			// Names are resolved first, so an unknown name throws before any category is deleted.
			ArrayList l = new ArrayList();
			foreach (string cn in counterNames)
				l.Add(GetCounter(cn));
			DefineCounters((ICounter[])l.ToArray(typeof(ICounter)));
		}
		
		/// <summary>
		/// Gets the boolean value indicating whether or not the 
		/// specified category is defined.
		/// </summary>
		public static bool IsCategoryDefined(string categoryName)
		{
			return IsCategoryDefined(categoryName, ".");
		}
		
		/// <summary>
		/// Gets the boolean value indicating whether or not the 
		/// specified category is defined.
		/// </summary>
		public static bool IsCategoryDefined(string categoryName, string machineName)
		{
			// Exists queries the given machine; "." means the local one.
			return PerformanceCounterCategory.Exists(categoryName, machineName);
		}
		
		/// <summary>
		/// Undefines the specified category.
		/// </summary>
		public static void UndefineCategory(string categoryName)
		{
			UndefineCategory(categoryName, ".");
		}
		
		/// <summary>
		/// Undefines the specified category.
		/// </summary>
		public static void UndefineCategory(string categoryName, string machineName)
		{
			// Checking first avoids the exception Delete throws for a missing category, so
			// undefining an absent category is a no-op.
			if (IsCategoryDefined(categoryName, machineName))
				PerformanceCounterCategory.Delete(categoryName);
		}
		
		#region Classes
		/// <summary>
		/// Describes one counter and hands out live instances of it; apart from its two instance
		/// caches it does not change after construction.
		/// </summary>
		public class Counter : ICounter
		{
			/// <summary>
			/// The default filter ".*" matches every instance name.
			/// </summary>
			public Counter(string categoryName, string categoryHelp, string counterName, string counterHelp, PerformanceCounterType counterType)
				: this(categoryName, categoryHelp, counterName, counterHelp, counterType, ".*")
			{
			}
		
			public Counter(string categoryName, string categoryHelp, string counterName, string counterHelp, PerformanceCounterType counterType, string instanceNameFilter)
			{
				mCategoryName = categoryName;
				mCategoryHelp = categoryHelp;
				mCounterName = counterName;
				mCounterHelp = counterHelp;
				mCounterType = counterType;
				mInstanceNameFilter = instanceNameFilter;
			}
		
			#region ICounter Members
			private string mCounterName;
			public string CounterName
			{
				get
				{
					return mCounterName;
				}
			}

			private string mCounterHelp;
			public string CounterHelp
			{
				get
				{
					return mCounterHelp;
				}
			}

			private string mCategoryName;
			public string CategoryName
			{
				get
				{
					return mCategoryName;
				}
			}

			private string mCategoryHelp;
			public string CategoryHelp
			{
				get
				{
					return mCategoryHelp;
				}
			}

			private PerformanceCounterType mCounterType;
			/// <summary>
			/// Builds a fresh CounterCreationData on every read, so DefineCounters can put it into
			/// a new collection without sharing one object between calls.
			/// </summary>
			public CounterCreationData CreationData
			{
				get
				{
					return new CounterCreationData(mCounterName, mCounterHelp, mCounterType);
				}
			}
			
			public bool IsDefined()
			{
				return IsDefined(".");
			}
			
			public bool IsDefined(string machineName)
			{
				// The category check comes first so CounterExists is only asked about a category
				// that exists.
				if (!PerformanceCounters.IsCategoryDefined(CategoryName, machineName))
					return false;
				return PerformanceCounterCategory.CounterExists(mCounterName, mCategoryName, machineName);
			}

			/// <summary>
			/// The initializer is always replaced by the constructor; the value is a regular
			/// expression matched anywhere in the instance name.
			/// </summary>
			private string mInstanceNameFilter = string.Empty;
			public string[] GetInstanceNames()
			{
				return GetInstanceNames(".");
			}
			
			public string[] GetInstanceNames(string machineName)
			{
				ArrayList list = new ArrayList();
				// If the category or counter is missing on that machine, the result is an empty
				// array, not null.
				if (PerformanceCounters.IsCategoryDefined(mCategoryName, machineName) && IsDefined(machineName))
				{
					PerformanceCounterCategory cat = new PerformanceCounterCategory(mCategoryName, machineName);
					string[] insts = cat.GetInstanceNames();
					foreach (string inst in insts)
					{
						// Regex.IsMatch is unanchored, so a filter works as a contains-a-match
						// test unless it uses ^ or $.
						if (Regex.IsMatch(inst, mInstanceNameFilter))
						{
							list.Add(inst);
						}
					}
				}
				return (string[])list.ToArray(typeof(string));	
			}

			/// <summary>
			/// Local instances keyed by instance name; locking SyncRoot makes concurrent callers
			/// share one instance per name.
			/// </summary>
			private SortedList mInstances = new SortedList();
			public IPerformanceCounterInstance GetInstance(string instanceName, bool readOnly)
			{
				lock (mInstances.SyncRoot)
				{
					// Only the first request for a name decides readOnly. Example: after
					// GetInstance("x", true), a later GetInstance("x") returns that same read-only
					// instance, and setting its RawValue throws.
					if (!mInstances.Contains(instanceName))
					{
						mInstances[instanceName] = new PerformanceCounterInstance(CategoryName, CategoryHelp, CounterName, instanceName, readOnly);
					}
					return (IPerformanceCounterInstance)mInstances[instanceName];
				}
			}

			public IPerformanceCounterInstance GetInstance(string instanceName)
			{
				return GetInstance(instanceName, false);
			}
			
			/// <summary>
			/// Two-level cache from machine name to a SortedList of instance name to instance;
			/// these are always read-only and kept apart from mInstances, so a request for "." here
			/// gets its own object.
			/// </summary>
			private SortedList mRemoteInstances = new SortedList();
			public IPerformanceCounterInstance GetInstance(string instanceName, string machineName)
			{
				lock (mRemoteInstances.SyncRoot)
				{
					if (!mRemoteInstances.Contains(machineName))
					{
						// Add cannot hit a duplicate key here because Contains was just checked
						// under the same lock.
						mRemoteInstances.Add(machineName, new SortedList());
					}
					SortedList remoteList = (SortedList)mRemoteInstances[machineName];
					if (!remoteList.Contains(instanceName))
					{
						remoteList[instanceName] = new PerformanceCounterInstance(CategoryName, CategoryHelp, CounterName, instanceName, machineName);
					}
					return (IPerformanceCounterInstance)remoteList[instanceName];
				}
			}
			#endregion
		}

		/// <summary>
		/// PerformanceCounterInstance class.
		/// </summary>
		public class PerformanceCounterInstance : IPerformanceCounterInstance
		{
			/// <summary>
			/// The underlying System.Diagnostics counter; every property except CategoryHelp reads
			/// through to it.
			/// </summary>
			PerformanceCounter mPerformanceCounter;
			/// <summary>
			/// PerformanceCounter has no category help text, so it is carried here.
			/// </summary>
			string mCategoryHelp;
			bool mReadOnly;
			
			public PerformanceCounterInstance(string categoryName, string categoryHelp, string counterName, string instanceName, bool readOnly)
			{
				mPerformanceCounter = new PerformanceCounter(categoryName, counterName, instanceName, readOnly);
				mCategoryHelp = categoryHelp;
				mReadOnly = readOnly;
			}
			
			public PerformanceCounterInstance(string categoryName, string categoryHelp, string counterName, string instanceName) :
				this(categoryName, categoryHelp, counterName, instanceName, false)
			{
			}
			
			public PerformanceCounterInstance(string categoryName, string categoryHelp, string counterName, string instanceName, string machineName)
			{
				// The machine-name constructor of PerformanceCounter opens the counter read-only,
				// which is why mReadOnly is fixed to true.
				mPerformanceCounter = new PerformanceCounter(categoryName, counterName, instanceName, machineName);
				mCategoryHelp = categoryHelp;
				mReadOnly = true;
			}
			
			/// <summary>
			/// When the wrapper is collected, RemoveInstance deletes this instance's data from the
			/// counter; it throws for read-only counters, so errors are swallowed. Instances cached
			/// by a Counter stay referenced through the static fields, so for those this runs only
			/// when the process tears down.
			/// </summary>
			~PerformanceCounterInstance()
			{
				try { mPerformanceCounter.RemoveInstance(); }
				catch {}
			}

			#region IPerformanceCounterInstance Members

			public string InstanceName
			{
				get
				{
					return mPerformanceCounter.InstanceName;
				}
			}

			public string CounterName
			{
				get
				{
					return mPerformanceCounter.CounterName;
				}
			}

			public string CounterHelp
			{
				get
				{
					return mPerformanceCounter.CounterHelp;
				}
			}

			public string CategoryName
			{
				get
				{
					return mPerformanceCounter.CategoryName;
				}
			}

			public string CategoryHelp
			{
				get
				{
					return mCategoryHelp;
				}
			}

			public string MachineName
			{
				get
				{
					return mPerformanceCounter.MachineName;
				}
			}

			public bool ReadOnly
			{
				get
				{
					return mPerformanceCounter.ReadOnly;
				}
			}

			public long RawValue
			{
				get
				{
					return mPerformanceCounter.RawValue;
				}
				set
				{
					// Setting requires a writable counter, and System.Diagnostics throws
					// InvalidOperationException on a read-only one; writable instances come only
					// from GetInstance(name) or GetInstance(name, false).
					mPerformanceCounter.RawValue = value;
				}
			}
			#endregion
		}
		
		/// <summary>
		/// Contract that Counter implements; GetAllCounters passes this type to the reflection
		/// helper to pick out the counter fields.
		/// </summary>
		public interface ICounter
		{
			/// <summary>
			/// Name of the counter.
			/// </summary>
			string CounterName { get; }
			
			/// <summary>
			/// Help text for the counter.
			/// </summary>
			string CounterHelp { get; }
			
			/// <summary>
			/// Name of the category.
			/// </summary>
			string CategoryName { get; }
			
			/// <summary>
			/// Help text for the category.
			/// </summary>
			string CategoryHelp { get; }
			
			/// <summary>
			/// Gets the creation data.
			/// </summary>
			CounterCreationData CreationData { get; }
			
			/// <summary>
			/// Gets the boolean value indicating whether or not the counter is defined 
			/// on the current machine.
			/// </summary>
			bool IsDefined();
			
			/// <summary>
			/// Gets the boolean value indicating whether or not the counter is defined 
			/// on the specified machine.
			/// </summary>
			bool IsDefined(string machineName);
			
			/// <summary>
			/// Gets the instance names.
			/// </summary>
			string[] GetInstanceNames();
			
			/// <summary>
			/// Gets the instance names.
			/// </summary>
			string[] GetInstanceNames(string machineName);
			
			/// <summary>
			/// Gets a performance counter instance.
			/// </summary>
			IPerformanceCounterInstance GetInstance(string instanceName);
			
			/// <summary>
			/// Gets a performance counter instance.
			/// </summary>
			IPerformanceCounterInstance GetInstance(string instanceName, bool readOnly);
			
			/// <summary>
			/// Gets a performance counter instance.
			/// </summary>
			IPerformanceCounterInstance GetInstance(string instanceName, string machineName);
		}
		
		/// <summary>
		/// Read/write view of one opened counter instance, as returned by ICounter.GetInstance.
		/// </summary>
		public interface IPerformanceCounterInstance
		{
			/// <summary>
			/// Name of the performance counter instance.
			/// </summary>
			string InstanceName { get; }
			
			/// <summary>
			/// Name of the performance counter.
			/// </summary>
			string CounterName { get; }
			
			/// <summary>
			/// Help text for the performance counter.
			/// </summary>
			string CounterHelp { get; }
			
			/// <summary>
			/// Name of the category.
			/// </summary>
			string CategoryName { get; }
			
			/// <summary>
			/// Help text for the category.
			/// </summary>
			string CategoryHelp { get; }
			
			/// <summary>
			/// Name of the machine.
			/// </summary>
			string MachineName { get; }
			
			/// <summary>
			/// Get a value indicating whether the counter access is read-only.
			/// </summary>
			bool ReadOnly { get; }
			
			/// <summary>
			/// Gets or sets the raw value.
			/// </summary>
			long RawValue { get; set; }
		}
		#endregion
	}
}
