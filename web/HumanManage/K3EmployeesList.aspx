<%@ Page Language="C#" Inherits="HrWebUIV92.HumanManage.K3EmployeesList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>K3EmployeesList</title>
</head>
<body>
  <form id="form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FNumber" />
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="FullName" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgsure" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
  </form>
</body>
</html>
