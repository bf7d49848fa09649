<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewStep1" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewStep1</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:DropDownList id="ddlDefinedFlow" runat="server" />
    <asp:RequiredFieldValidator id="rfvPlave" runat="server" ControlToValidate="ddlDefinedFlow" />
    <asp:TextBox id="txtSelectedApp" runat="server" />
    <asp:TextBox id="txtPostionName" runat="server" />
    <erp:KDErpButton id="btnNextStep" runat="server" />
    <input type="hidden" id="hdInterviewStartDate" runat="server" />
    <kdweb:DatePicker id="dpInterviewStartDate" for="hdInterviewStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdInterviewCloseDate" runat="server" />
    <kdweb:DatePicker id="dpInterviewCloseDate" for="hdInterviewCloseDate"></kdweb:DatePicker>
    <input type="hidden" id="hdInterviewStatus" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
