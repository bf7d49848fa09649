<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfObjectMaintainList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfObjectMaintainList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdId" runat="server" />
    <erp:KDXGrid id="xgObject" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <a href="WfObjectEdit.aspx?businesstypeid=<%= Request["businesstypeid"] %>" target="_blank">新增</a>
    <a href="#" onclick="var id = document.getElementById('hdId').value; if (id) window.open('WfObjectEdit.aspx?businesstypeid=<%= Request["businesstypeid"] %>&id=' + id); return false;">修改</a>
  </form>
</body>
</html>
