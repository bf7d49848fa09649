<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:DropDownList id="drdApplicantType" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="appstatus" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <input type="hidden" id="SelectedType" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
  </form>
</body>
</html>
