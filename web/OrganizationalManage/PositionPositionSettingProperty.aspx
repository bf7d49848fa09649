<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.PositionPositionSettingProperty" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPositionSettingProperty</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="HistoryPositionSettingManage.aspx?PositionId=<%= PositionId %>" target="_blank">新增编制</a>
    <table id="ledger" border="1"></table>
  </form>
  <script type="text/javascript">
    // The grid: the code's two header rows (m_MergeTitle, m_title) and its rows (document.dict.rowdata), cells split at "|".
    document.dict = { rowdata: [], rowid: [] };
    <%= m_javascript %>
    (function () {
      var rows = ['<%= m_MergeTitle %>', '<%= m_title %>'].concat(document.dict.rowdata.filter(function (r) { return r != null; }));
      for (var i = 0; i < rows.length; i++) {
        var cells = rows[i].split("|"), tr = document.getElementById("ledger").insertRow(-1);
        for (var j = 0; j < cells.length - 1; j++) tr.insertCell(-1).textContent = cells[j];
      }
    })();
  </script>
  <script type="text/javascript"><asp:Literal id="ltblob" runat="server" /></script>
</body>
</html>
