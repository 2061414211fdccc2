// Stand-in for the Boo runtime, which no package serves: only the one member that ScreenManager calls.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Returns the value as the given type, converting it when it is not one already.</summary>
		public static object Coerce(object theValue, Type theType)
		{
			if (theValue == null || theType.IsInstanceOfType(theValue)) return theValue;
			return Convert.ChangeType(theValue, theType);
		}
	}
}
