<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryDataToPASetting" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryDataToPASetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <a href="SLUseData.aspx" target="_blank">应用薪酬数据</a>
    <a href="SLSalaryDataToPAAdvance.aspx" target="_blank">高级</a>
  </form>
</body>
</html>
