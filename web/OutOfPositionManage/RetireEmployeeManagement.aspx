<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.RetireEmployeeManagement" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RetireEmployeeManagement</title>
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
      // A row is "number|EM_ID|…"; a button takes the employee of the row last clicked.
      var row = [];
      for (var i = 0; i < document.dict.rowdata.length; i++) {
        var tr = document.getElementById("ledger").insertRow(-1);
        tr.insertCell(0).innerText = document.dict.rowdata[i];
        tr.onclick = function () { row = this.innerText.split("|"); };
      }
      function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + row[1]); }
    </script>
    <a href="CommunicationRecordsCardList.aspx?TableID=E013AE15-5ED6-404E-A862-FF1E9230434F&amp;DisplayAll=true&amp;MultiInput=true&amp;EmployeeID=" target="_blank" onclick="go(this)">沟通记录</a>
  </form>
</body>
</html>
