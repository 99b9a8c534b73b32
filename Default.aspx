<%@ Page Language="C#" Inherits="XmlParsingStream.Default" %>
<html><body><form id="form1" runat="server"></form></body></html>
