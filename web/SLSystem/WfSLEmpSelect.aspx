<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.WfSLEmpSelect" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfSLEmpSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="opener.addEmps(ids.join(','), names.join(','), hdVersionID.value); window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmpCode" />
      </Columns>
    </kd:KDGrid>
    <input type="text" id="txtSLVersionName" runat="server" />
    <input type="hidden" id="hdVersionID" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbChangVersion" runat="server" />
    <script>var ids = [], names = []; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id && ids.indexOf(id) < 0) { ids.push(id); names.push(e.target.closest('tr').getAttribute('name')); } };</script>
    薪酬方案 <input id="version" onchange="hdVersionID.value = this.value; __doPostBack('lbChangVersion', '')" />
  </form>
</body>
</html>
