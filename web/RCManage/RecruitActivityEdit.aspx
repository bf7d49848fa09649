<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitActivityEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitActivityEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <input type="hidden" id="h_StartDate" runat="server" />
    <kdweb:DatePicker id="dpStartDate" for="h_StartDate"></kdweb:DatePicker>
    <input type="hidden" id="h_EndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="h_EndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdPlanId" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" />
    <asp:TextBox id="txtPlace" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:DropDownList id="ddlRecruitTarget" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
