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
