<%-- Stand-in for the system's sign-in, which can't be had here: it keeps the user given in the query
     (SysNo, UserName, UnitNo, Year) in the session as the real sign-in would, then goes to ReturnUrl. --%>
<%@ Page Language="C#" %>
<%
    Session["default_UserSysNo"] = Request.QueryString["SysNo"];
    Session["default_UserName"] = Request.QueryString["UserName"];
    Session["default_UnitNo"] = Request.QueryString["UnitNo"];
    Session["default_Year"] = Request.QueryString["Year"];
    Response.Redirect(Request.QueryString["ReturnUrl"]);
%>
