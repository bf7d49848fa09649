<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalInterviewTrackReport_Advance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalInterviewTrackReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <input type="checkbox" id="chbIsSentDown" runat="server" />
    <erp:KDDropDownList id="kddlIsSentDown" runat="server" />
    <input type="checkbox" id="chbObjectiveCount" runat="server" />
    <erp:KDDropDownList id="kddlObjCount" runat="server" />
    <erp:KDUpDown id="kudObjCount" runat="server" />
    <input type="checkbox" id="chbSentObjCount" runat="server" />
    <erp:KDDropDownList id="kddlSentObjCount" runat="server" />
    <erp:KDUpDown id="kudSentObjCount" runat="server" />
    <erp:KDDropDownList id="kddlIsEnsured" runat="server" />
    <input type="checkbox" id="chbEnsureInterview" runat="server" />
    <input type="hidden" id="hdIterviewXml" runat="server" />
    <erp:KDDropDownList id="kddlInterview" runat="server" />
    <asp:LinkButton id="lbnSelectPeriods" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点 "名称~ID~代码~类别"
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdunitid").value = n[1]; document.getElementById("txtUnitName").value = n[0]; }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："周期名,ID~组织单元名,ID~执行人名,ID~是否下达~目标数比较,数~下达目标数比较,数~面谈项,确认~面谈项串"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var c = function (id) { return document.getElementById(id).checked; };
        var p = function (text, id, sep) { return v(id) == '' ? '' : v(text) + sep + v(id); };
        return [p('txtPeriodName', 'hdPeriodId', ','), p('txtUnitName', 'hdunitid', ','), p('txtPerformer', 'hdPerformerId', ','),
          c('chbIsSentDown') ? v('kddlIsSentDown') : '', c('chbObjectiveCount') ? v('kddlObjCount') + ',' + v('kudObjCount') : '',
          c('chbSentObjCount') ? v('kddlSentObjCount') + ',' + v('kudSentObjCount') : '',
          c('chbEnsureInterview') ? v('kddlInterview') + ',' + v('kddlIsEnsured') : '', v('hdIterviewXml')].join('~');
      }
    </script>
  </form>
</body>
</html>
