<%@ Application Inherits="FlexGridDemo.MvcApplication" Language="C#" %>
