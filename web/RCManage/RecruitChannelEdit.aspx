<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitChannelEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitChannelEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="txtChannelName" runat="server" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtChannelName" />
    <asp:TextBox id="txtProvince" runat="server" />
    <asp:TextBox id="txtUsingAt" runat="server" />
    <asp:TextBox id="txtCity" runat="server" />
    <asp:TextBox id="txtContactMethod" runat="server" />
    <asp:TextBox id="txtBaseInfo" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:CheckBox id="chkContinue" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Label id="lbStatus" runat="server" />
    <asp:DropDownList id="ddlChannelType" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
