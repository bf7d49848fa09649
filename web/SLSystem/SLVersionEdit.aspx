<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLVersionEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLVersionEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    代码 <input data-f="FCode" /> 名称 <input data-f="FName" /> 规划开始日期 <input data-f="FStartDate" /> 规划结束日期 <input data-f="FEndDate" /> 备注 <input data-f="FRemark" />
    <input type="hidden" data-f="FVerType" value="<%: Request["verSel"] %>" />
    <script>function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function data() { return [].map.call(document.querySelectorAll('input[data-f]'), function (i) { return i.getAttribute('data-f') + '\t' + i.value + '\n'; }).join('').replace(/&/g, '&amp;').replace(/</g, '&lt;'); }
      function arg(name) { return decodeURIComponent((location.search.split(name + '=')[1] || '').split('&')[0]); }</script>
    <a href="#" onclick="alert(post('SLVersionDataDispose.aspx', '&lt;Root&gt;&lt;OpeType&gt;SaveSalaryVersionInfo&lt;/OpeType&gt;&lt;IDS&gt;' + arg('IDS') + '\t&lt;/IDS&gt;&lt;Data&gt;' + data() + '&lt;/Data&gt;&lt;/Root&gt;'))">保存</a>
  </form>
</body>
</html>
