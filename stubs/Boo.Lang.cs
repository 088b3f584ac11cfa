// Stand-in for Boo's runtime library (Boo.Lang), which no package registry here serves: only the
// operator that src/arrow.cs calls to join text and a number.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition (string lhs, int rhs)
        {
            return lhs + rhs;
        }
    }
}
