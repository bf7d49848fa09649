<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitSummaryEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitSummaryEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOK" runat="server" />
    <input type="hidden" id="hasCompleted" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdStartDate" runat="server" />
    <kdweb:DatePicker id="dpStartDate" for="hdStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hid" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="rangecodes" runat="server" />
    <asp:RangeValidator id="rangv" runat="server" ControlToValidate="txtsuccessrate" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtOrganizingDept" runat="server" />
    <asp:TextBox id="txtOrganizingPrincipal" runat="server" />
    <asp:TextBox id="txtPlanNum" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtRealNum" runat="server" />
    <asp:TextBox id="txtremark" runat="server" />
    <asp:TextBox id="txtappraise" runat="server" />
    <asp:TextBox id="txtsuccessrate" runat="server" />
    <asp:RegularExpressionValidator id="Fee_REV" runat="server" ControlToValidate="txtRealNum" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="SaveSuccess" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDXGrid id="KDXGrid1" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="Float" />
      </erp:Header>
    </erp:KDXGrid>
  </form>
</body>
</html>
