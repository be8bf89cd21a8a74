<%@ WebService Language="C#" Class="WebApplication1.WebService1" %>
