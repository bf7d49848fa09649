<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailList" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdSelected" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
