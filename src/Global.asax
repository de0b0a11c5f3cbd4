<%@ Application Codebehind="Global.asax.cs" Inherits="JalneNia.SoapAPI.LanneRia.Global" Language="C#" %>
