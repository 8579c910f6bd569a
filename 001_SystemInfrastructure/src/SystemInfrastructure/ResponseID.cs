/*
 * Wraps an int identifier in a value type whose equality, hashing and ordering all compare just
 * that int.
 */
namespace SystemInfrastructure
{
	public struct ResponseID
	{
		public int ID;
		public ResponseID(int id)
		{
			ID = id;
		}
		// overload the == operator
		public static bool operator == (ResponseID ID1, ResponseID ID2)
		{
			return ID1.ID == ID2.ID;
		}
		public override bool Equals(object o)
		{
			// The is check returns false for null or any other type before the unboxing cast runs.
			return o is ResponseID && (ResponseID)o == this;
		}
		public override int GetHashCode()
		{
			return ID;
		}
		// overload the != operator
		public static bool operator != (ResponseID ID1, ResponseID ID2)
		{
			return !(ID1 == ID2);
		}
		public static bool operator < (ResponseID ID1, ResponseID ID2)
		{
			return ID1.ID < ID2.ID;
		}
		public static bool operator > (ResponseID ID1, ResponseID ID2)
		{
			// Derived from < and ==: for IDs 5 and 3, 5 < 3 and 5 == 3 are both false, so > gives
			// true.
			return !(ID1 < ID2) && !(ID1 == ID2);
		}
		public static bool operator <= (ResponseID ID1, ResponseID ID2)
		{
			return !(ID1 > ID2);
		}
		public static bool operator >= (ResponseID ID1, ResponseID ID2)
		{
			return !(ID1 < ID2);
		}
		public int ToInt()
		{
			return ID;
		}
	}
}
