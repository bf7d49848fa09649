<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLHisRpt" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLHisRpt</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
  <script>
    // 报表的台头和数据行（页面的 mergeTitle、javascript）
    document.dict = { title: '<%= mergeTitle %>', rowdata: [], rowid: [] };
    <%= javascript %>
  </script>
</body>
</html>
