<%@ Application Inherits="MELROREN.MvcApplication" Language="C#" %>
