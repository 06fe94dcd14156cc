<%-- Stand-in for the system's sign-in: keeps the user given in the query in the session, then goes to ReturnUrl. --%>
<%@ Page Language="C#" %>
<%
    Session["default_UserSysNo"] = Request["SysNo"];
    Session["default_UserName"] = Request["UserName"];
    Session["default_UnitNo"] = Request["UnitNo"];
    Session["default_Year"] = Request["Year"];
    Response.Redirect(Request["ReturnUrl"]);
%>
