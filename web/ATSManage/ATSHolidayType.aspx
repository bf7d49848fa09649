<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.ATSHolidayType" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ATSHolidayType</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (row) opener.f_setHolidayType(row.getAttribute('itemid'), row.getAttribute('FName'), row.getAttribute('Unit')); window.close(); return false;" />
    <script>var row = null; document.onclick = function (e) { row = e.target.closest("tr[itemid]") || row; };</script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FUnit" />
        <asp:BoundColumn DataField="FIsFillHoliday" />
        <asp:BoundColumn DataField="FFillAmount" />
        <asp:BoundColumn DataField="FFillUnit" />
        <asp:BoundColumn DataField="FIsIncludeLegal" />
        <asp:BoundColumn DataField="FIsIncludeRest" />
        <asp:BoundColumn DataField="FIsOver" />
      </Columns>
    </kd:KDGrid>
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
