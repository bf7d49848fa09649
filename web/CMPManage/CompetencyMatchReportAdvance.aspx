<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyMatchReportAdvance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyMatchReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <input type="hidden" id="hdCmpTypeValue" runat="server" />
    <input type="hidden" id="hdUnitEmpValue" runat="server" />
    <input type="hidden" id="hdStyleValue" runat="server" />
    <input type="hidden" id="hdPositionCompetencyIdAndMatch" runat="server" />
    <input type="hidden" id="hdStandardCompetencyIdAndMatch" runat="server" />
    <asp:RadioButton id="spStyle1" runat="server" AutoPostBack="true" />
    <asp:RadioButton id="spStyle2" runat="server" AutoPostBack="true" />
    <erp:KDErpButton id="btnAdd" runat="server" />
    <erp:KDErpButton id="btnDelete" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:DropDownList id="ddlCompareMethod" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
