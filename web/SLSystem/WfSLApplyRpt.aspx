<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.WfSLApplyRpt" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfSLApplyRpt</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
  <script>
    // 报表的台头和数据行（页面的 m_MergeTitle、m_javascript）
    document.dict = { title: '<%= m_MergeTitle %>', rowdata: [], rowid: [] };
    <%= m_javascript %>
  </script>
</body>
</html>
