<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.PersonalCalcFilterHighLevel" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalCalcFilterHighLevel</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    开始日期 <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    结束日期 <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSchemeId" runat="server" />
    <label><input type="checkbox" id="chkLate" runat="server" />迟到</label>
    <label><input type="checkbox" id="chkEarly" runat="server" />早退</label>
    <label><input type="checkbox" id="chkAbsentHour" runat="server" />旷工</label>
    <label><input type="checkbox" id="chkOverTime" runat="server" />加班</label>
    <label><input type="checkbox" id="chkNoCard" runat="server" />未打卡</label>
    <label><input type="checkbox" id="chkNormal" runat="server" />正常</label>
    <input type="checkbox" id="chkSelectSchema" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："开始年,月,日,结束年,月,日,迟到,早退,旷工,加班,未打卡,正常"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var c = function (id) { return document.getElementById(id).checked; };
        var d = function (id) { return v(id) == '' ? ',,' : v(id).split('-').join(','); };
        return [d('hdBeginDate'), d('hdEndDate'), c('chkLate'), c('chkEarly'), c('chkAbsentHour'), c('chkOverTime'), c('chkNoCard'), c('chkNormal')].join(',');
      }
    </script>
  </form>
</body>
</html>
