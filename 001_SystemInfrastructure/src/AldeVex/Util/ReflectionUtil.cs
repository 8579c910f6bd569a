using System;
using System.Collections;
using System.Reflection;

namespace AldeVex.Util
{
	public class ReflectionUtil
	{
		/// <summary>
		/// Returns the values of the public static fields of type whose type is fieldType (or derives
		/// from it), as an array of fieldType in declaration order.
		/// </summary>
		public static object GetPublicStaticFields(Type type, Type fieldType)
		{
			ArrayList l = new ArrayList();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				if (fieldType.IsAssignableFrom(f.FieldType))
					l.Add(f.GetValue(null));
			return l.ToArray(fieldType);
		}
	}
}
