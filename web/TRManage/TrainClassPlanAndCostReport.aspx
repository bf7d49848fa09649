<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassPlanAndCostReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassPlanAndCostReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <div><%= strdateperiod %></div>
    <script type="text/javascript">
      document.dict = { title: "<%= m_title %>", rows: <%= m_rows %>, cols: <%= m_cols %>, align: "<%= m_alignSet %>", rowdata: [], rowid: [] };
      <%= m_javascript %>
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="TrainClassPlanAndCostReportAdvance.aspx" target="_blank">高级</a>
  </form>
</body>
</html>
