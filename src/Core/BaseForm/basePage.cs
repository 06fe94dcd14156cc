using System;
using ShareFunc;
using ToolsFun;

namespace Core.BaseForm
{
    /// <summary>The system's pages: the signed-in user's values, kept in session at sign-in.</summary>
    public class basePage : System.Web.UI.Page
    {
        public int DefYear { get { return DBConver.ToInt(Session["default_Year"]); } }

        public string UnitNo { get { return Session["default_UnitNo"] as string; } }

        public string UserName { get { return Session["default_UserName"] as string; } }

        public void ShowErrorMsg(string action, Exception ex)
        {
            JavaScriptExt.Alert(action + "失敗：" + ex.Message);
        }
    }
}
