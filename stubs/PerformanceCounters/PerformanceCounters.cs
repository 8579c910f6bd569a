// Stand-in for Windows performance counters (the System.Diagnostics.PerformanceCounter package,
// which throws PlatformNotSupportedException off Windows). SystemInfrastructure.csproj builds this
// file in place of the package when not on Windows. It keeps categories, counters and instance
// values in memory, for this process only, on the local machine ("." or this machine's name);
// only the members that AldeVex/VEW/PerformanceCounters.cs calls are here.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Diagnostics
{
	public enum PerformanceCounterType
	{
		NumberOfItems32,
		NumberOfItems64
	}

	public class CounterCreationData
	{
		public CounterCreationData(string counterName, string counterHelp, PerformanceCounterType counterType)
		{
			CounterName = counterName;
			CounterHelp = counterHelp;
			CounterType = counterType;
		}

		public string CounterName { get; set; }
		public string CounterHelp { get; set; }
		public PerformanceCounterType CounterType { get; set; }
	}

	public class CounterCreationDataCollection : Collection<CounterCreationData>
	{
		/// <summary>
		/// A null array throws NullReferenceException here, unlike .NET, which throws
		/// ArgumentNullException.
		/// </summary>
		public CounterCreationDataCollection(CounterCreationData[] value)
		{
			foreach (CounterCreationData data in value)
				Add(data);
		}
	}

	public sealed class PerformanceCounterCategory
	{
		// One local machine: category name -> category; names are case-insensitive as on Windows.
		internal class Category
		{
			public string Help;
			public Dictionary<string, CounterCreationData> Counters = new Dictionary<string, CounterCreationData>(StringComparer.OrdinalIgnoreCase);
			// instance name -> counter name -> raw value
			public Dictionary<string, Dictionary<string, long>> Instances = new Dictionary<string, Dictionary<string, long>>(StringComparer.OrdinalIgnoreCase);
		}

		internal static readonly Dictionary<string, Category> Store = new Dictionary<string, Category>(StringComparer.OrdinalIgnoreCase);

		private readonly string mCategoryName;
		private readonly string mMachineName;

		/// <summary>
		/// The names are taken without any check, unlike .NET, which rejects a null or empty
		/// category name. A wrong name fails only at the first call that looks it up.
		/// </summary>
		public PerformanceCounterCategory(string categoryName, string machineName)
		{
			mCategoryName = categoryName;
			mMachineName = machineName;
		}

		public string[] GetInstanceNames()
		{
			lock (Store)
				return new List<string>(Find(mCategoryName, mMachineName).Instances.Keys).ToArray();
		}

		public static PerformanceCounterCategory Create(string categoryName, string categoryHelp, CounterCreationDataCollection counterData)
		{
			lock (Store)
			{
				if (Store.ContainsKey(categoryName))
					throw new InvalidOperationException("Cannot create Performance Category because this category already exists.");
				Category c = new Category { Help = categoryHelp };
				foreach (CounterCreationData data in counterData)
					c.Counters.Add(data.CounterName, data);
				Store.Add(categoryName, c);
			}
			return new PerformanceCounterCategory(categoryName, ".");
		}

		public static bool Exists(string categoryName, string machineName)
		{
			CheckMachine(machineName);
			lock (Store)
				return Store.ContainsKey(categoryName);
		}

		public static void Delete(string categoryName)
		{
			lock (Store)
				if (!Store.Remove(categoryName))
					throw new InvalidOperationException("Category does not exist.");
		}

		public static bool CounterExists(string counterName, string categoryName, string machineName)
		{
			lock (Store)
				return Find(categoryName, machineName).Counters.ContainsKey(counterName);
		}

		internal static Category Find(string categoryName, string machineName)
		{
			CheckMachine(machineName);
			Category c;
			if (!Store.TryGetValue(categoryName, out c))
				throw new InvalidOperationException("Category does not exist.");
			return c;
		}

		private static void CheckMachine(string machineName)
		{
			// Any machine other than this one throws here, where Windows would try to reach that
			// machine's counters.
			if (machineName != "." && !string.Equals(machineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				throw new InvalidOperationException("Couldn't connect to machine '" + machineName + "'.");
		}
	}

	public sealed class PerformanceCounter
	{
		public PerformanceCounter(string categoryName, string counterName, string instanceName, bool readOnly)
		{
			CategoryName = categoryName;
			CounterName = counterName;
			InstanceName = instanceName;
			ReadOnly = readOnly;
			MachineName = ".";
		}

		/// <summary>A counter on a named machine is read-only.</summary>
		public PerformanceCounter(string categoryName, string counterName, string instanceName, string machineName)
			: this(categoryName, counterName, instanceName, true)
		{
			MachineName = machineName;
		}

		public string CategoryName { get; private set; }
		public string CounterName { get; private set; }
		public string InstanceName { get; private set; }
		public string MachineName { get; private set; }
		public bool ReadOnly { get; private set; }

		public string CounterHelp
		{
			get
			{
				lock (PerformanceCounterCategory.Store)
					return Counter().CounterHelp;
			}
		}

		public long RawValue
		{
			get
			{
				lock (PerformanceCounterCategory.Store)
					return Instance()[CounterName];
			}
			set
			{
				if (ReadOnly)
					throw new InvalidOperationException("Cannot update Performance Counter, this object has been initialized as ReadOnly.");
				lock (PerformanceCounterCategory.Store)
					Instance()[CounterName] = value;
			}
		}

		public void RemoveInstance()
		{
			if (ReadOnly)
				throw new InvalidOperationException("Cannot remove Performance Counter Instance, this object has been initialized as ReadOnly.");
			lock (PerformanceCounterCategory.Store)
				PerformanceCounterCategory.Find(CategoryName, MachineName).Instances.Remove(InstanceName);
		}

		private CounterCreationData Counter()
		{
			CounterCreationData data;
			if (!PerformanceCounterCategory.Find(CategoryName, MachineName).Counters.TryGetValue(CounterName, out data))
				throw new InvalidOperationException("Counter '" + CounterName + "' does not exist in the specified Category.");
			return data;
		}

		// A writable counter creates its instance on first use; a read-only one needs it to exist.
		private Dictionary<string, long> Instance()
		{
			Counter();
			PerformanceCounterCategory.Category c = PerformanceCounterCategory.Find(CategoryName, MachineName);
			Dictionary<string, long> values;
			if (!c.Instances.TryGetValue(InstanceName, out values))
			{
				if (ReadOnly)
					throw new InvalidOperationException("Instance '" + InstanceName + "' does not exist in the specified Category.");
				c.Instances.Add(InstanceName, values = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase));
			}
			if (!values.ContainsKey(CounterName))
				values[CounterName] = 0;
			return values;
		}
	}
}
