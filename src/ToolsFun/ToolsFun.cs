using System.Web;
using System.Web.UI;

namespace ToolsFun
{
    public static class WebMsgFun
    {
        /// <summary>Writes the alert into the response at once, so it shows even when the response ends.</summary>
        public static void Show(string msg)
        {
            HttpContext.Current.Response.Write("<script>alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");</script>");
        }
    }

    public static class JavaScriptExt
    {
        /// <summary>Alerts after the current page loads.</summary>
        public static void Alert(string msg)
        {
            ((Page)HttpContext.Current.Handler).ClientScript.RegisterStartupScript(typeof(JavaScriptExt), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");", true);
        }
    }
}
