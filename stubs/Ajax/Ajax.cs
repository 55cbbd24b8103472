// Stand-in for Ajax.NET (Ajax.dll), which no package registry serves: RegisterTypeForAjax puts on the page a script
// proxy of a type's [AjaxMethod] methods (TypeName.method(args..., [callback]) answers {value, error}), and the
// handler that web.config registers for ajax/*.ashx serves that proxy (GET) and runs the method (POST), with the
// visitor's session when the method asks for it ([AjaxMethod(HttpSessionStateRequirement.ReadWrite)]).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    // the session requirement that the site's methods name
    public enum HttpSessionStateRequirement { ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }
        public AjaxMethodAttribute(HttpSessionStateRequirement requirement) { Session = true; }
        public bool Session { get; private set; }
    }

    public static class Utility
    {
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = (Page)HttpContext.Current.Handler;
            string url = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + "," + type.Assembly.GetName().Name + ".ashx");
            page.ClientScript.RegisterClientScriptInclude(type, type.FullName, url);
        }
    }

    public class PageHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            MethodInfo method = Handler.TypeOf(context).GetMethod(context.Request.QueryString["method"] ?? "");
            AjaxMethodAttribute ajax = method == null ? null : (AjaxMethodAttribute)Attribute.GetCustomAttribute(method, typeof(AjaxMethodAttribute));
            return ajax != null && ajax.Session ? new SessionHandler() : new Handler();
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }

    class SessionHandler : Handler, IRequiresSessionState
    {
    }

    class Handler : IHttpHandler
    {
        const string Call = "var Ajax = Ajax || { call: function (url, method, args) {\n" +
            "  args = Array.prototype.slice.call(args);\n" +
            "  var callback = typeof args[args.length - 1] == 'function' ? args.pop() : null;\n" +
            "  var x = new XMLHttpRequest();\n" +
            "  x.open('POST', url + '?method=' + method, callback != null);\n" +
            "  x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');\n" +
            "  var done = function () { var r = JSON.parse(x.responseText); if (callback) callback(r); return r; };\n" +
            "  if (callback) x.onreadystatechange = function () { if (x.readyState == 4) done(); };\n" +
            "  x.send(JSON.stringify(args));\n" +
            "  return callback ? null : done();\n" +
            "} };\n";

        public bool IsReusable
        {
            get { return true; }
        }

        public static Type TypeOf(HttpContext context)
        {
            return Type.GetType(Path.GetFileNameWithoutExtension(context.Request.FilePath), true);
        }

        public void ProcessRequest(HttpContext context)
        {
            Type type = TypeOf(context);
            JavaScriptSerializer json = new JavaScriptSerializer();
            if (context.Request.HttpMethod == "GET")
            {
                StringBuilder proxy = new StringBuilder(Call + "var " + type.Name + " = {\n");
                foreach (MethodInfo m in type.GetMethods())
                    if (m.IsDefined(typeof(AjaxMethodAttribute), true))
                        proxy.Append("  " + m.Name + ": function () { return Ajax.call('" + context.Request.FilePath + "', '" + m.Name + "', arguments); },\n");
                context.Response.ContentType = "application/javascript";
                context.Response.Write(proxy.Append("};\n").ToString());
                return;
            }
            MethodInfo method = type.GetMethod(context.Request.QueryString["method"]);
            if (method == null || !method.IsDefined(typeof(AjaxMethodAttribute), true))
                throw new HttpException(404, "No such Ajax method");
            object[] sent = (object[])json.DeserializeObject(new StreamReader(context.Request.InputStream).ReadToEnd());
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            Dictionary<string, object> answer = new Dictionary<string, object>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                    args[i] = i < sent.Length && sent[i] != null ? Convert.ChangeType(sent[i], parameters[i].ParameterType, CultureInfo.InvariantCulture) : null;
                answer["value"] = method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type), args);
                answer["error"] = null;
            }
            catch (Exception e)
            {
                answer["value"] = null;
                answer["error"] = (e is TargetInvocationException ? e.InnerException : e).Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(answer));
        }
    }
}
