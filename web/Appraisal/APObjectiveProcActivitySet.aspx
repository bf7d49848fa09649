<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.APObjectiveProcActivitySet" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APObjectiveProcActivitySet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdModifyXml" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
  </form>
</body>
</html>
