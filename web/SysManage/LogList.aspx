<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.LogList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LogList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="TimeGenerated" />
        <asp:BoundColumn DataField="Source" />
        <asp:BoundColumn DataField="UserAccount" />
        <asp:TemplateColumn><ItemTemplate><a href="EventLogEntryViewer.aspx?EntryID=<%# Eval("ID") %>" target="_blank">查看</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbClear" runat="server" />
    <a href="#" onclick="window.open('EventLogFilterOption.aspx?type=<%= Request["ID"] %>'); return false;">过滤</a>
    <a href="#" onclick="window.open('LogClearMsgbox.aspx'); return false;">清除</a>
    <input type="hidden" id="logid" runat="server" />
  </form>
</body>
</html>
