<%@ Page Language="C#" Inherits="SPSClientDemoMVC.Index" %>
