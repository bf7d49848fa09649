<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqApplicationEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqApplicationEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="AppName" runat="server" />
    <asp:TextBox id="txtDepartment" runat="server" />
    <asp:TextBox id="txtAppCode" runat="server" />
    <asp:TextBox id="txtAppEmployeeName" runat="server" />
    <asp:TextBox id="Remark" runat="server" />
    <asp:TextBox id="txtAppReason" runat="server" />
    <asp:TextBox id="txtEnrollDate" runat="server" />
    <asp:RequiredFieldValidator id="AppNameValidator" runat="server" ControlToValidate="AppName" />
    <img id="LookUp" runat="server" />
    <img id="EmployeeLookUp" runat="server" />
    <asp:CheckBox id="ContinueChk" runat="server" />
    <erp:KDErpButton id="BtnOK" runat="server" />
    <input type="hidden" id="hdDepId" runat="server" />
    <input type="hidden" id="hdAppEmpId" runat="server" />
    <input type="hidden" id="hdAppDate" runat="server" />
    <kdweb:DatePicker id="dpAppDate" for="hdAppDate"></kdweb:DatePicker>
    <asp:Label id="Status" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
