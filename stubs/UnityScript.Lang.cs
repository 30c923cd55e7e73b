// Stand-in for UnityScript.Lang, which no registry serves: the one built-in the scripts call.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// The whole part of the number.
		public static int parseInt(float value) => (int)value;
	}
}
