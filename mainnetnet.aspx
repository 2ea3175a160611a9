<%@ Page Language="C#" Src="mainnetnet.aspx.cs" Inherits="MainNetnet" %>
<!DOCTYPE html>
<html>
<head>
    <title>Login</title>
    <%= strCSS %>
    <script type="text/javascript">
        function PageRedirect(url) {
            window.location.href = url;
        }
    </script>
</head>
<body>
    <form id="frmMainNetNet" runat="server">
        <div id="divTop" runat="server"></div>
        <div id="divRedirectButtons" runat="server"></div>
        <div id="divBottom" runat="server"></div>
    </form>
</body>
</html>
