<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainNoteReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoteReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <asp:TextBox id="txtTrainActivity" runat="server" />
    <asp:TextBox id="txtTrainClass" runat="server" />
    <asp:TextBox id="txtCourseCategory" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <asp:TextBox id="txtTrainType" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdPositionIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <input type="hidden" id="hdActivityIds" runat="server" />
    <input type="hidden" id="hdClassIds" runat="server" />
    <input type="hidden" id="hdClassCategoryId" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："范围~组织单元名;ID~职位名;ID~职员名;ID~培训活动~培训班~课程类别~开始日期;结束日期~课程性质~培训类型"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var p = function (text, id, sep) { return v(id) == '' ? '' : v(text) + sep + v(id); };
        return [v('hdradio'), p('txtUnitName', 'hdUnitIds', ';'), p('txtPositionName', 'hdPositionIds', ';'), p('txtEmployeeName', 'hdEmployeeIds', ';'),
          p('txtTrainActivity', 'hdActivityIds', ';'), p('txtTrainClass', 'hdClassIds', ';'), p('txtCourseCategory', 'hdClassCategoryId', ';'),
          v('hdStartDate') == '' && v('hdStopDate') == '' ? '' : v('hdStartDate') + ';' + v('hdStopDate'),
          p('txtClassType', 'hdClassTypeId', ';'), p('txtTrainType', 'hdTrainTypeId', ';')].join('~');
      }
    </script>
  </form>
</body>
</html>
