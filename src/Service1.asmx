<%@ WebService Language="C#" CodeBehind="Service1.asmx.cs" Class="JalneNia.SoapAPI.LanneRia.Service" %>
