<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PositionFinishDetailReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionFinishDetailReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolutions" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="ddlPeriods" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点 "名称~ID~代码~类别"
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdunitid").value = n[1]; document.getElementById("txtUnitName").value = n[0]; }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、列表读的格式："方案ID~周期ID~组织单元名,ID"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v("ddlSolutions"), v("ddlPeriods"), v("hdunitid") == "" ? "" : v("txtUnitName") + "," + v("hdunitid")].join("~");
      }
    </script>
  </form>
</body>
</html>
