<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLPointSTDetailRpt" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLPointSTDetailRpt</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>function MsgWindow(url) { open(url); }</script>
    <table id="ldg" border="1"></table>
    <script>var dict, rowid = '', rowname = ''; if (window.ldgdata) eval(ldgdata.split('~|$').join(';')); for (var i = 0; dict &amp;&amp; i < dict.facerows; i++) { var tr = ldg.insertRow(); dict.rowdata[i].split('|').forEach(function (v) { tr.insertCell().innerText = v; }); if (i) tr.onclick = function () { rowid = this.cells[0].innerText; rowname = this.cells[2].innerText; }; }</script>
  </form>
</body>
</html>
