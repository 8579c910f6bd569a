using System.Collections;
using System.Reflection;

namespace AldeVex.Util
{
	/// <summary>
	/// Writes the public fields and readable properties of an object as "Name=Value" pairs.
	/// </summary>
	public class PropertyStringReflector
	{
		public static string PropertiesToStrings(object o, string separator)
		{
			if (o == null)
				return string.Empty;
			ArrayList l = new ArrayList();
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				l.Add(f.Name + "=" + f.GetValue(o));
			foreach (PropertyInfo p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.CanRead && p.GetIndexParameters().Length == 0)
					l.Add(p.Name + "=" + p.GetValue(o, null));
			return string.Join(separator, (string[])l.ToArray(typeof(string)));
		}
	}
}
