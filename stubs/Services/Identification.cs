// Stand-in for VALRELIO.Services.Identification, the sign-in service: the user is the id a request carries in its UserID header.
using System.Collections.Generic;
using System.Web;

namespace VALRELIO.Services.Identification
{
    public class SessionContext
    {
        private static readonly SessionContext local = new SessionContext();
        private static readonly Dictionary<string, Dictionary<string, object>> store = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>In a request, the user its UserID header names (empty: anonymous); outside one, a context whose UserID is set directly.</summary>
        public static SessionContext Current
        {
            get
            {
                HttpContext http = HttpContext.Current;
                if (http == null) return local;
                return new SessionContext { UserID = http.Request.Headers["UserID"] ?? "" };
            }
        }

        public string UserID { get; set; }

        /// <summary>Values kept per user.</summary>
        public object this[string key]
        {
            get
            {
                lock (store)
                {
                    Dictionary<string, object> values;
                    object value;
                    return store.TryGetValue(UserID ?? "", out values) && values.TryGetValue(key, out value) ? value : null;
                }
            }
            set
            {
                lock (store)
                {
                    Dictionary<string, object> values;
                    if (!store.TryGetValue(UserID ?? "", out values)) store[UserID ?? ""] = values = new Dictionary<string, object>();
                    values[key] = value;
                }
            }
        }
    }
}
