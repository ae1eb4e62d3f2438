<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="System.Web.Mvc.Html" %>
<html>
<head><meta charset="utf-8" /></head>
<body>
<% using (Html.BeginForm()) { %>
<%= Html.Hidden("ID") %>
<% foreach (string name in new[] { "Name", "Age", "Address", "Mobile", "QQ", "Description" }) { %>
<p><%= name %> <%= Html.TextBox(name) %></p>
<% } %>
<input type="submit" value="Save" />
<% } %>
</body>
</html>
