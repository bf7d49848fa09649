<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcessRangeView" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcessRangeView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FULLNAME" />
      </Columns>
    </kd:KDGrid>
    <a href="#" onclick="window.open('WfPermissionUnitTree.aspx?processid=<%= Request["ProcessID"] %>&ownerid=<%= Request["OwnerID"] %>&ownertype=<%: Request["OwnerType"] %>'); return false;">设置范围</a>
  </form>
</body>
</html>
