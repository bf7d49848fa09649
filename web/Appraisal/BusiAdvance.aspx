<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtBusiTypeName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <asp:CheckBox id="cbxOpen" runat="server" />
    <asp:CheckBox id="cbxClose" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <asp:TextBox id="txtSolutionPeriods" runat="server" />
    <input type="hidden" id="hdPeriodsIds" runat="server" />
    <input type="radio" id="rdBusiType1" name="rdBusiType" runat="server" />个人
    <input type="radio" id="rdBusiType2" name="rdBusiType" runat="server" />组织单元
    <input type="button" value="确定" onclick="f_ok()" />
    <script type="text/javascript">
      // 过滤条件，格式同本页按 SchemaId 读回的与类别列表（BusiType.aspx）读的："对象类型~启用,禁用~名称"
      function GetHighLevels() {
        var el = function (id) { return document.getElementById(id); };
        return [el('rdBusiType1').checked ? '1' : '2', el('cbxOpen').checked + ',' + el('cbxClose').checked, el('txtBusiTypeName').value].join('~');
      }
      // 确定：交给打开本页的业务类别列表的 hdFilter（"select$where$sort$advance"，前三项空即全部字段、无附加条件、按编码），由 lbQuery 重新列出
      function f_ok() {
        var hd = opener && opener.document.getElementById('hdFilter');
        if (hd) { hd.value = '$$$' + GetHighLevels(); opener.setTimeout("__doPostBack('lbQuery', '')", 0); }
        window.close();
      }
    </script>
  </form>
</body>
</html>
