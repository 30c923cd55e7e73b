// Stand-in for Boo.Lang's runtime, which no registry serves: the one operator the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// The two joined as text.
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
