// Stand-in for the Boo runtime helper (Boo.Lang.Runtime.RuntimeServices) that code converted from
// UnityScript calls: equality as Boo defines it, and string concatenation.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Same object, or each side's Equals (so a destroyed UnityEngine.Object equals null, as in Unity).
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null)
				return rhs.Equals(lhs);
			if (rhs == null)
				return lhs.Equals(rhs);
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
