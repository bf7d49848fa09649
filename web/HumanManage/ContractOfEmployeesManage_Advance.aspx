<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesManage_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesManage_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdempid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtContractName" runat="server" />
    <asp:DropDownList id="contractName" runat="server" />
    <asp:DropDownList id="category" runat="server" AutoPostBack="true" />
    <asp:CheckBox id="chooseContract" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："合同类别ID~合同ID~组织单元名!ID~选择合同~version:2"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v('category'), v('contractName'), v('hdempid') == '' ? '' : v('txtUnitName') + '!' + v('hdempid'),
          document.getElementById('chooseContract').checked, 'version:2'].join('~');
      }
    </script>
  </form>
</body>
</html>
