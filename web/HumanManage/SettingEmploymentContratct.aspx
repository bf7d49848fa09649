<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.HumanManage.SettingEmploymentContratct" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SettingEmploymentContratct</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="var c = document.querySelector('input[type=radio]:checked'); if (c) opener.f_setEmploymentContract(c.value); window.close(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />

    <asp:Label id="lblNotice" runat="server" />
    <asp:Label id="lblRemark1" runat="server" />
    <asp:Label id="lblRemark2" runat="server" />
    <asp:Label id="lblRemark3" runat="server" />
    <asp:Label id="lblRemark4" runat="server" />
    <asp:Label id="lblContractCategory" runat="server" />
    <asp:RadioButtonList id="rblstIsEmploymentContract" runat="server"><asp:ListItem Value="true" /><asp:ListItem Value="false" /></asp:RadioButtonList>
  </form>
</body>
</html>
