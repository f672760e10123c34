<%@ Application Inherits="SPSClientDemoMVC.MvcApplication" Language="C#" %>
