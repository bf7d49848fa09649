<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLGradeEditAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLGradeEditAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtDept" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtjob" runat="server" />
    <asp:CheckBox id="ckb1" runat="server" />
    <asp:CheckBox id="ckb2" runat="server" />
    <asp:CheckBox id="ckb3" runat="server" />
    <asp:CheckBox id="ckb4" runat="server" />
    <asp:CheckBox id="ckb5" runat="server" />
    <asp:TextBox id="txtGradeVerName" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="jobid" runat="server" />
    <input type="hidden" id="GradeVerGUID" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："职员状态~单位名~工资类别ID~名~~~组织单元代码~定级版本ID~名"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var c = function (id) { return document.getElementById(id).checked; };
        var s = [];
        [['ckb1', '1'], ['ckb2', '2'], ['ckb3', '3'], ['ckb4', '100'], ['ckb5', '4']].forEach(function (k) { if (c(k[0])) s.push(k[1]); });
        return [s.join(','), v('txtCompany'), v('jobid'), v('txtjob'), '', '', v('unitcode'), v('GradeVerGUID'), v('txtGradeVerName')].join('~');
      }
    </script>
  </form>
</body>
</html>
