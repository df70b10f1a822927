// A small working stand-in for Boo's runtime: the truth test that Tile calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // null and false are false, any other value true.
        public static bool ToBool(object value)
        {
            return value is bool ? (bool) value : value != null;
        }
    }
}
