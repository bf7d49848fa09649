<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiEmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiEmployeeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="EmployeeUnitSelect.aspx?busiType=<%= ViewState["busiTypeId"] %>&amp;examType=<%= ViewState["objType"].ToString() == "2" ? "1" : "0" %>" target="_blank">增加</a>
    <iframe name="frmright" src="BusiEmployeeDetail.aspx?busiTypeId=<%= ViewState["busiTypeId"] %>&amp;objType=<%= ViewState["objType"] %>"></iframe>
  </form>
</body>
</html>
