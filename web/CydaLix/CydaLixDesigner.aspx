<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CydaLix.CydaLixDesigner" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixDesigner</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdReportId" runat="server" />
    <input type="hidden" id="hdIsDefault" runat="server" />
    <script>function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function f_AlertErrorMess() { alert(post('CydaLixDataInfo.aspx?Source=GetKDFErrorMess', '')); }
      function saveNote(name, type, remark, xml) { return post('CydaLixDataInfo.aspx?Source=save&ReportInfo=' + encodeURIComponent([name, type, remark, ''].join('|')), xml); }</script>
    <a href="CydaLixPreview.aspx">套打预览</a>
    <a href="CydaLixDataInfo.aspx?Source=hrdb" target="_blank">数据字典</a>
  </form>
</body>
</html>
