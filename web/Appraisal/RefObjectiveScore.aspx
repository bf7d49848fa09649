<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.RefObjectiveScore" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RefObjectiveScore</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolutions" runat="server" />
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <a href="#" onclick="F7Open('gatherperiod', false, 'f_setGatherPeriod'); return false;">选择汇总期间</a>
    <asp:TextBox id="txtObjectName" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <input type="hidden" id="hdsolutionId" runat="server" />
    <input type="hidden" id="hdObjectid" runat="server" />
    <input type="hidden" id="hdperformerType" runat="server" value="0" /><%-- 考核对象类型: 0 个人 unless 组织单元 is chosen (推断) --%>
    <label><input type="radio" name="performerType" checked onclick="f_setPerformerType('0')" />个人</label>
    <label><input type="radio" name="performerType" onclick="f_setPerformerType('1')" />组织单元</label>
    <asp:LinkButton id="lbSelectGatherPeriod" runat="server" />
    <script type="text/javascript">
      // F7（汇总期间，单选）交回的期间：ID 放进 hdGatherPeriodId，名称显示在 txtGatherPeriodName，lbSelectGatherPeriod 列出该期间中
      // 考核对象类型为 hdperformerType 的方案；换了类型时重列
      function f_el(id) { return document.getElementById(id); }
      document.getElementsByName("performerType")[f_el("hdperformerType").value == "1" ? 1 : 0].checked = true;
      function f_setGatherPeriod(ids, names) { f_el("hdGatherPeriodId").value = ids[0]; f_el("txtGatherPeriodName").value = names[0]; __doPostBack("lbSelectGatherPeriod", ""); }
      function f_setPerformerType(type) { f_el("hdperformerType").value = type; if (f_el("hdGatherPeriodId").value) __doPostBack("lbSelectGatherPeriod", ""); }
    </script>
    <a href="PerformerList.aspx?datatype=<%= Request["datatype"] %>&amp;examtype=<%= hdperformerType.Value %>&amp;gatherperiodid=<%= hdGatherPeriodId.Value %>&amp;solutionid=<%= hdsolutionId.Value %>" target="_blank">考核对象</a>
  </form>
</body>
</html>
