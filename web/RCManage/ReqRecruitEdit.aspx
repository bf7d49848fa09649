<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqRecruitEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqRecruitEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="title" runat="server" />
    <asp:TextBox id="content" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Label id="status" runat="server" />
    <input type="hidden" id="h_startdate" runat="server" />
    <kdweb:DatePicker id="dpStartdate" for="h_startdate"></kdweb:DatePicker>
    <input type="hidden" id="h_enddate" runat="server" />
    <kdweb:DatePicker id="dpEnddate" for="h_enddate"></kdweb:DatePicker>
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="SaveSuccess" runat="server" />
    <asp:RequiredFieldValidator id="namerequire" runat="server" ControlToValidate="title" />
    <asp:RequiredFieldValidator id="ReqDept_RFV" runat="server" ControlToValidate="requnitname" />
    <input type="hidden" id="unitid" runat="server" />
    <asp:TextBox id="requnitname" runat="server" />
    <img id="LookUp" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
