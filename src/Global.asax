<%@ Application Codebehind="Global.asax.cs" Inherits="foodOrder.MvcApplication" Language="C#" %>
