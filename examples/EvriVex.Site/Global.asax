<%@ Application Inherits="EvriVex.Site.MvcApplication" Language="C#" %>
