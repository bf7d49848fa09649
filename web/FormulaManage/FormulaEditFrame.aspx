<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormulaManage.FormulaEditFrame" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormulaEditFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="tvwRefObject" runat="server" />
    <kd:KDTreeView id="tvwFunction" runat="server" />
    <asp:TextBox id="txtFormulaEditor" runat="server" />
    <asp:TextBox id="txtFunctionDescription" runat="server" />
    <asp:TextBox id="txtFormulaName" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <input type="hidden" id="HiddenFormula" runat="server" />
    <input type="hidden" id="hdNameIDXml" runat="server" />
    <input type="hidden" id="hdAttendanceType" runat="server" />
    <input type="hidden" id="hdAttendanceSelectIds" runat="server" />
    <input type="hidden" id="hdAttendancePeriod" runat="server" />
    <input type="hidden" id="hdVocationType" runat="server" />
    <input type="hidden" id="hdVocationSelectIds" runat="server" />
    <input type="hidden" id="hdFormulaOldName" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" Text="保存" OnClientClick="HiddenFormula.value = formula();" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnRefObject" runat="server" OnClientClick="window.open('../Attendance/ReferenceObjectAttendance.aspx'); return false;" />
    <asp:LinkButton id="lbRefObject" runat="server" />
    <input type="hidden" id="hdRefObjReturnValue" runat="server" />
    <% if (Request["type"] == "0" || Request["type"] == "1" || Request["type"] == "2") { %><a href="../Appraisal/ReferenceObjectDefault.aspx?type=<%= Request["type"] %>&amp;BusiType=<%= Request["type"] == "0" ? "ForObject" : "" %>&amp;collectsolutionid=<%= Request["collectsolutionid"] %>" target="_blank">引用考核项目</a><% } %>
    <script>function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function formula() { var f = txtFormulaEditor.value, d = new DOMParser().parseFromString(hdNameIDXml.value, 'text/xml').getElementsByTagName('Leaf'); for (var i = 0; i < d.length; i++) f = f.split('[' + d[i].getAttribute('Text') + ']').join(d[i].getAttribute('ID')); return f; }
      function check() { alert(post('FormulaData.aspx?flag=formula&formulatype=<%: Request["type"] %>', '<Root>' + formula().replace(/\n/g, '|n').replace(/\r/g, '|r').replace(/\+/g, '@').replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</Root>')); }
      function showErrorMsg(msg) { alert(msg); }</script>
    <a href="#" onclick="check()">检查</a>
  </form>
</body>
</html>
