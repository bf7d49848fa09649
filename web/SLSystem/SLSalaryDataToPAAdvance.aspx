<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryDataToPAAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryDataToPAAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："代码~姓名~职位~职务~组织单元代码~名称"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v('txtCode'), v('txtName'), v('txtPosition'), v('txtJob'), v('unitcode'), v('txtCompany')].join('~');
      }
    </script>
  </form>
</body>
</html>
