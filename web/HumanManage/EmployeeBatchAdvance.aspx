<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <asp:CheckBox id="check1" runat="server" />
    <asp:DropDownList id="oper1" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="objectMark" runat="server" />
    <asp:DropDownList id="oper2" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="surveyMark" runat="server" />
    <asp:DropDownList id="oper3" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="oper15" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="oper16" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="totalMark" runat="server" />
    <asp:DropDownList id="oper4" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="editMark" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <asp:TextBox id="selectedPeriod" runat="server" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="objectMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation1" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:RangeValidator id="Rangevalidator2" runat="server" ControlToValidate="surveyMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation2" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:RangeValidator id="Rangevalidator3" runat="server" ControlToValidate="totalMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation3" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:RangeValidator id="Rangevalidator4" runat="server" ControlToValidate="editMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation4" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <input type="hidden" id="Period" runat="server" />
    <asp:CheckBox id="Check2" runat="server" />
    <input type="hidden" id="Hidden1" runat="server" />
    <asp:RangeValidator id="Rangevalidator5" runat="server" ControlToValidate="txtTrainExamMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:TextBox id="txtTrainActivity" runat="server" />
    <asp:DropDownList id="oper13" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainMarkLevel" runat="server" />
    <asp:DropDownList id="relation14" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper5" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="relation5" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper6" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainClass" runat="server" />
    <asp:DropDownList id="relation6" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper7" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtRealOutNum" runat="server" />
    <asp:DropDownList id="relation7" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper8" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainExp" runat="server" />
    <asp:DropDownList id="relation8" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper9" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="relation9" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper10" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainCer" runat="server" />
    <asp:DropDownList id="relation10" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper11" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainExamMark" runat="server" />
    <asp:DropDownList id="relation11" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper12" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="relation12" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="relation15" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="relation16" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="relation13" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper14" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <input type="hidden" id="Hidden2" runat="server" />
    <input type="hidden" id="Hidden5" runat="server" />
    <input type="hidden" id="Hidden6" runat="server" />
    <input type="hidden" id="Hidden3" runat="server" />
    <input type="hidden" id="Hidden4" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <asp:TextBox id="txtTrainCont" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:DropDownList id="txtTrainMark" runat="server"><asp:ListItem Value="" /><asp:ListItem Value="0" /><asp:ListItem Value="1" /></asp:DropDownList>
    <asp:DropDownList id="txtTrainStatus" runat="server"><asp:ListItem Value="" /><asp:ListItem Value="0" /><asp:ListItem Value="1" /><asp:ListItem Value="2" /></asp:DropDownList>
    <asp:DropDownList id="ddlMultiTables" runat="server" AutoPostBack="true" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："default"，或 "select~组织单元ID"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return v('hdRadio') == 'select' && v('hdUnitId') != '' ? 'select~' + v('hdUnitId') : 'default';
      }
    </script>
  </form>
</body>
</html>
