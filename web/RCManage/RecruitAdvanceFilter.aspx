<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitAdvanceFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitAdvanceFilter</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdType" runat="server" />
    <asp:TextBox id="txtActivity" runat="server" />
    <asp:TextBox id="txtPlan" runat="server" />
    <asp:TextBox id="txtPos" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJobType" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <kdweb:DatePicker id="dpDate1" for="hdDate1"></kdweb:DatePicker>
    <input type="hidden" id="hdDate2" runat="server" />
    <kdweb:DatePicker id="dpDate2" for="hdDate2"></kdweb:DatePicker>
    <input type="checkbox" id="chkPlan" runat="server" />
    <input type="checkbox" id="chkActivity" runat="server" />
    <input type="hidden" id="hdPosId" runat="server" />
    <input type="hidden" id="hdJobId" runat="server" />
    <input type="hidden" id="hdJobTypeId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdPosUnitOption" runat="server" />
    <input type="checkbox" id="chkUnit" runat="server" />
    <input type="checkbox" id="chkJob" runat="server" />
    <input type="checkbox" id="chkJobType" runat="server" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="checkbox" id="chkStatus0" runat="server" />
    <input type="checkbox" id="chkStatus1" runat="server" />
    <input type="checkbox" id="chkStatus2" runat="server" />
    <input type="checkbox" id="chkStatus3" runat="server" />
    <input type="checkbox" id="chkStatus4" runat="server" />
    <input type="checkbox" id="chkStatus5" runat="server" />
    <input type="checkbox" id="chkStatus6" runat="server" />
    <input type="checkbox" id="chkStatus7" runat="server" />
    <input type="checkbox" id="chkStatus8" runat="server" />
    <input type="checkbox" id="chkStatus9" runat="server" />
    <input type="checkbox" id="chkStatus10" runat="server" />
    <input type="checkbox" id="chkStatus11" runat="server" />
    <asp:DropDownList id="ddlTimeType" runat="server" />
    <asp:DropDownList id="ddlPhaseType" runat="server" />
    <a href="#" onclick="window.open('ChoosePlanActivity.aspx')">招聘计划</a>
    <a href="#" onclick="window.open('ChoosePlanActivity.aspx?activity=activity&amp;planid=' + hdPlanId.value)">招聘活动</a>
    <script type="text/javascript">
      // ChoosePlanActivity hands the chosen plans ("0") or activities ("1"): their IDs and names
      function f_setPlanActivity(kind, ids, names) {
        document.getElementById(kind == "1" ? "hdActivityId" : "hdPlanId").value = ids;
        document.getElementById(kind == "1" ? "txtActivity" : "txtPlan").value = names;
      }
    </script>
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式：35 项，以 "|" 分隔
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var c = function (id) { return document.getElementById(id).checked ? '1' : '0'; };
        return [v('ddlTimeType'), v('hdDate1'), v('hdDate2'), v('hdPosUnitOption'), v('txtPos'), v('hdPosId'), c('chkUnit'), v('txtUnit'), v('hdUnitId'),
          c('chkJob'), v('txtJob'), v('hdJobId'), c('chkJobType'), v('txtJobType'), v('hdJobTypeId'), v('hdType'),
          c('chkStatus0'), c('chkStatus1'), c('chkStatus2'), c('chkStatus3'), c('chkStatus4'), c('chkStatus5'), c('chkStatus6'),
          c('chkStatus7'), c('chkStatus8'), c('chkStatus9'), c('chkStatus10'), c('chkStatus11'), v('ddlPhaseType'),
          c('chkPlan'), v('txtPlan'), v('hdPlanId'), c('chkActivity'), v('txtActivity'), v('hdActivityId')].join('|');
      }
    </script>
  </form>
</body>
</html>
