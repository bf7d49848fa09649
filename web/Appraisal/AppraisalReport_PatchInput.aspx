<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_PatchInput" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_PatchInput</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_close" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtSolution" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <asp:TextBox id="txtMaxScore" runat="server" />
    <asp:TextBox id="txtRange" runat="server" />
    <asp:TextBox id="txtFrom" runat="server" />
    <asp:TextBox id="txtTo" runat="server" />
    <asp:TextBox id="txtTotalScore" runat="server" />
    <asp:TextBox id="txtTotalEditScore" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtConvertResult" runat="server" />
    <asp:TextBox id="txtEditor" runat="server" />
    <input type="hidden" id="hdEditDate" runat="server" />
    <kdweb:DatePicker id="dpEditDate" for="hdEditDate"></kdweb:DatePicker>
    <%-- 修订分数、修订原因及两处分数范围的校验，依代码中的错误提示（推断） --%>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtTotalEditScore" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtContent" />
    <asp:RangeValidator id="valueRangeValidator1" runat="server" ControlToValidate="txtTotalEditScore" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:RangeValidator id="valueRangeValidator2" runat="server" ControlToValidate="txtTotalEditScore" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="ddlConvertResult" runat="server" />
  </form>
</body>
</html>
