<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.InUnactivatedServiceEmployeeManagement" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InUnactivatedServiceEmployeeManagement</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="ltblob" runat="server" />
    <table id="ledger" border="1"><tr><td><%= m_title %></td></tr></table>
    <script type="text/javascript">
      document.dict = { rowdata: [], rowid: [] };
      <%= m_javascript %>
      for (var i = 0; i < document.dict.rowdata.length; i++) document.getElementById("ledger").insertRow(-1).insertCell(0).innerText = document.dict.rowdata[i];
    </script>
  </form>
</body>
</html>
