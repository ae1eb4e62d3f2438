<%@ Application Inherits="FlexGridDemo.MvcApplication" %>
