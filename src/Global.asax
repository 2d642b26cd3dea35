<%@ Application Inherits="StackTutorial.MvcApplication" Language="C#" %>
