// The web runtime stand-in's UI-action handler: POST /<UI controller class>/<action> with a JSON object of the action's arguments.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALRELIO.Runtime.Persistence;

namespace VALRELIO.Runtime.WebUI.Direct
{
    public class UIActionHandler : IHttpHandler
    {
        private static bool binLoaded;
        private static readonly System.Collections.Generic.Dictionary<string, MethodInfo> actions = new System.Collections.Generic.Dictionary<string, MethodInfo>();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            LoadBin();
            string[] parts = context.Request.Path.Trim('/').Split('/');
            try
            {
                MethodInfo action = parts.Length == 2 ? FindAction(parts[0], parts[1]) : null;
                if (action == null)
                {
                    Write(context, 404, new { Message = "No UI action " + context.Request.Path });
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject args = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                JsonSerializer serializer = JsonSerializer.Create(EntityJsonConverter.Settings);
                object[] values = action.GetParameters().Select(p => Bind(args, p, serializer)).ToArray();
                object result = action.Invoke(Activator.CreateInstance(action.DeclaringType, true), values);
                Write(context, 200, result);
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Write(context, 500, new { Message = e.Message });
            }
        }

        /// <summary>A public method marked UIAction of the controller class of that name.</summary>
        internal static MethodInfo FindAction(string controller, string action)
        {
            MethodInfo method;
            lock (actions)
            {
                if (!actions.TryGetValue(controller + "/" + action, out method)) actions[controller + "/" + action] = method = ScanAction(controller, action);
            }
            return method;
        }

        private static MethodInfo ScanAction(string controller, string action)
        {
            return TypeScanner.Types().Where(t => t.IsClass && t.Name == controller)
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                .FirstOrDefault(m => string.Equals(m.Name, action, StringComparison.OrdinalIgnoreCase)
                    && m.GetCustomAttributes(true).Any(a => a.GetType().Name == "UIActionAttribute"));
        }

        private static object Bind(JObject args, ParameterInfo p, JsonSerializer serializer)
        {
            JToken token = args.Properties().Where(a => string.Equals(a.Name, p.Name, StringComparison.OrdinalIgnoreCase)).Select(a => a.Value).FirstOrDefault();
            if (token != null) return token.ToObject(p.ParameterType, serializer);
            if (p.HasDefaultValue) return p.DefaultValue;
            return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
        }

        private static void Write(HttpContext context, int status, object value)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentEncoding = Encoding.UTF8;
            context.Response.Write(JsonConvert.SerializeObject(value, EntityJsonConverter.Settings));
        }

        private static void LoadBin()
        {
            if (binLoaded) return;
            foreach (string dll in Directory.GetFiles(HttpRuntime.BinDirectory, "*.dll"))
            {
                try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); }
                catch (BadImageFormatException) { }
            }
            binLoaded = true;
        }
    }
}
