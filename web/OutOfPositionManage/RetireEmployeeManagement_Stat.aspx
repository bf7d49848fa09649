<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OutOfPositionManage.RetireEmployeeManagement_Stat" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RetireEmployeeManagement_Stat</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlMultiTables" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <asp:TextBox id="txtRetireType" runat="server" />
    <asp:TextBox id="txtRetireReason" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="retireReasonIds" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <input type="hidden" id="unitName" runat="server" />
    <input type="hidden" id="unitCode" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元（OrgUnitTree 的确定交回"名称~ID~代码~类别"）及报表过滤页所选的方案由 lbAction 存入会话，报表过滤页重新打开，其高级页面显示该组织单元
      function f_setUnit(node) {
        var n = node.split("~");
        document.getElementById("unitName").value = n[0];
        document.getElementById("unitCode").value = n[2];
        document.getElementById("schemeid").value = parent.document.getElementById("ddlSchema").value;
        __doPostBack("lbAction", "");
      }
    </script>
    <input type="hidden" id="retireTypeIds" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 报表过滤页取本页的统计方式（推断），本页按 SchemaId 读回的格式："多行表~姓名~离退休类别ID~类别~离退休原因ID~原因"
      function GetStatMode() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v('ddlMultiTables'), v('txtEmp'), v('retireTypeIds'), v('txtRetireType'), v('retireReasonIds'), v('txtRetireReason')].join('~');
      }
    </script>
  </form>
</body>
</html>
