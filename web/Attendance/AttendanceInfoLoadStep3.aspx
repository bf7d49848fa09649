<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceInfoLoadStep3" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceInfoLoadStep3</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsubmit" runat="server" />
    <asp:Repeater id="DocumentColumnRepeater" runat="server"><ItemTemplate><%# Eval("ColumnName") %> </ItemTemplate></asp:Repeater>
    <asp:Repeater id="DictionaryColumnRepeater" runat="server"><ItemTemplate><%# Eval("Name") %> </ItemTemplate></asp:Repeater>
    <asp:Repeater id="DefaultRepeater" runat="server"><ItemTemplate><div class="map" data-src="<%# ShowAt(Container.DataItem, 0) %>" data-dest="<%# ShowAt(Container.DataItem, 2) %>"><%# ShowAt(Container.DataItem, 0) %> =&gt; <%# ShowAt(Container.DataItem, 2) %></div></ItemTemplate></asp:Repeater>
    <input type="hidden" name="mappingXml" id="mappingXml" />
    <div id="message" runat="server"></div>
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="mappingXml.value = encodeURIComponent('\x3croot\x3e' + [].map.call(document.querySelectorAll('.map'), function (m) { return '\x3cmapping sourceid=\'' + m.getAttribute('data-src') + '\' destid=\'' + m.getAttribute('data-dest') + '\'/\x3e'; }).join('') + '\x3c/root\x3e'); __doPostBack('lbsubmit', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
