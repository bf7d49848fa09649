<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdRadioUnit" runat="server" />
    <input type="hidden" id="hdRadioPosition" runat="server" />
    <asp:TextBox id="txtApplicantName" runat="server" />
    <asp:DropDownList id="ddlPhaseType" runat="server" />
    <asp:TextBox id="txtPositionInputName" runat="server" />
    <input type="hidden" id="hdUnitCode" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:CheckBox id="cbxDisplayNoApplicant" runat="server" />
    <asp:Label id="lbTableControl" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："单位选项~组织单元名~代码~职位选项~自定义职位名~职位名~ID~申请人~招聘阶段~显示空值"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v('hdRadioUnit'), v('txtUnitName'), v('hdUnitCode'), v('hdRadioPosition'), v('txtPositionInputName'), v('txtPositionName'), v('hdPositionId'),
          v('txtApplicantName'), v('ddlPhaseType'), document.getElementById('cbxDisplayNoApplicant').checked ? '1' : '0'].join('~');
      }
    </script>
  </form>
</body>
</html>
