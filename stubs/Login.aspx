<%-- Stand-in for the other subsystems' login pages, which are not part of this site. --%>
<%@ Page Language="C#" %>
Login stand-in: <%= Server.HtmlEncode(Request.QueryString.ToString()) %>
