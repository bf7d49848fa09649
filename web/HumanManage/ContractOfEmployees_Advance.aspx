<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployees_Advance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployees_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:TextBox id="txtEmpType" runat="server" />
    <input type="hidden" id="hdEmpType" runat="server" />
    <asp:TextBox id="txtContractName" runat="server" />
    <input type="hidden" id="hdContractId" runat="server" />
    <asp:TextBox id="txtEmpName" runat="server" />
    <input type="hidden" id="hdEmployeeId" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <input type="hidden" id="hdSignDate" runat="server" />
    <input type="hidden" id="hdExpirationDate" runat="server" />
    <erp:KDDropDownList id="kddlServiceTime" runat="server" />
    <erp:KDDropDownList id="kddlTimeCompare" runat="server" />
    <erp:KDDropDownList id="kdddlSignDateCompare" runat="server" />
    <erp:KDDropDownList id="kdddlExpirationDateCompare" runat="server" />
    <erp:KDUpDown id="kudTimeValue" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："合同名,ID~签订比较,日期~到期比较,日期~服务年限,比较,年数~截止日期~用工类型名,ID~组织单元名,ID~职员名,ID"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var p = function (text, id, sep) { return v(id) == '' ? '' : v(text) + sep + v(id); };
        return [p('txtContractName', 'hdContractId', ','), v('kdddlSignDateCompare') + ',' + v('hdSignDate'),
          v('kdddlExpirationDateCompare') + ',' + v('hdExpirationDate'), v('kddlServiceTime') + ',' + v('kddlTimeCompare') + ',' + v('kudTimeValue'),
          v('hdEndDate'), p('txtEmpType', 'hdEmpType', ','), p('txtUnitName', 'hdUnitId', ','), p('txtEmpName', 'hdEmployeeId', ',')].join('~');
      }
    </script>
  </form>
</body>
</html>
