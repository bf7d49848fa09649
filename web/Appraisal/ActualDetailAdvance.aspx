<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:TextBox id="txtActualPeriod" runat="server" />
    <asp:TextBox id="txtBusiType" runat="server" />
    <input type="hidden" id="hdActualPeriod" runat="server" />
    <input type="hidden" id="hdBusi" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="ActualPeriodSelect.aspx" target="_blank">选择业务统计期间</a>
    <a href="BusiTypeSelect.aspx?Permission=actual&amp;examType=<%= Request["ExamType"] %>" target="_blank">选择业务类别</a>
    <script type="text/javascript">
      // 期间与业务类别的选择页交回所选的 ID 与名称
      function f_setActualPeriod(id, name) { document.getElementById('hdActualPeriod').value = id; document.getElementById('txtActualPeriod').value = name; }
      function f_setBusiType(id, name) { document.getElementById('hdBusi').value = id; document.getElementById('txtBusiType').value = name; }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式：与 lbSure 存入 Session["ActualHighLevels"] 的相同："期间~ID~业务类型~ID~组织单元~ID~examType~busitype"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var m = /[?&]examType=([^&]*)/i.exec(location.search);
        return [v('txtActualPeriod'), v('hdActualPeriod'), v('txtBusiType'), v('hdBusi'), v('txtUnitName'), v('hdUnitId'), m ? m[1] : '0', 'busitype'].join('~');
      }
    </script>
  </form>
</body>
</html>
