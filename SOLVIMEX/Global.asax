<%@ Application Codebehind="Global.asax.cs" Inherits="SOLVIMEX.WebApiApplication" Language="C#" %>
