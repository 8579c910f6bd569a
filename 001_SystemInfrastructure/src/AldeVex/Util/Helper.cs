using System.Collections;

namespace AldeVex.Util
{
	/// <summary>
	/// Small helpers shared by the ToString methods of the settings classes.
	/// </summary>
	public class Helper
	{
		/// <summary>
		/// Joins the items' ToString with ", "; a null list gives an empty string and a null item "(null)".
		/// </summary>
		public static string ConvertArrayToString(IEnumerable items)
		{
			if (items == null)
				return string.Empty;
			ArrayList l = new ArrayList();
			foreach (object o in items)
				l.Add(o == null ? "(null)" : o.ToString());
			return string.Join(", ", (string[])l.ToArray(typeof(string)));
		}
	}
}
