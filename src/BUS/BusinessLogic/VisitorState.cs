using System.Web;

namespace BusMapProject.BUS.BusinessLogic
{
    // One visitor's values between a page's requests and its Ajax calls: kept in the visitor's session, so that no
    // visitor reads or overwrites another's. A name's first value is set at its first reading.
    public static class VisitorState
    {
        public static T Get<T>(string name, T first)
        {
            object value = HttpContext.Current.Session[name];
            // The first value is stored so later reads return that same object. A name set to null
            // is read as unset.
            if (value == null) HttpContext.Current.Session[name] = value = first;
            // Throws InvalidCastException if the name was last set with a value of another type.
            return (T)value;
        }

        public static void Set(string name, object value)
        {
            HttpContext.Current.Session[name] = value;
        }
    }
}
