<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlanManage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlanManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbUnit" runat="server" />
    <asp:Label id="lbCheckStatus" runat="server" />
    <asp:LinkButton id="lbnChangeUnit" runat="server" />
    <asp:LinkButton id="lbnConfirm" runat="server" />
    <asp:LinkButton id="lbnAgree" Text="同意" runat="server" />
    <asp:LinkButton id="lbnNoAgree" Text="不同意" runat="server" />
    <input type="hidden" id="unitCode" runat="server" />
    <input type="hidden" id="unitId" runat="server" />
    <input type="hidden" id="principalId" runat="server" />
    <input type="hidden" id="checkStatus" runat="server" />
    <input type="hidden" id="manageModel" runat="server" />
    <input type="hidden" id="canSubmit" runat="server" />
    <input type="hidden" id="isInWorkflow" runat="server" />
    <input type="hidden" id="feedback" runat="server" />
    <input type="hidden" id="msgDealStatus" runat="server" />
    <input type="hidden" id="path" runat="server" />
    <div><%= _year %> <%= _unitFullName %></div>
    <table id="plan" border="1"></table>
    <script type="text/javascript">
      document.dict = { rows: <%= _rows %>, rowdata: [], rowid: [] };
      <%= _javascript %>
      // A row's second field is its position; a button takes the row last clicked as its last parameter.
      var positionid = "";
      for (var i = 0; i < document.dict.rowdata.length; i++) {
        var row = document.getElementById("plan").insertRow(-1);
        row.insertCell(0).innerText = document.dict.rowdata[i];
        row.onclick = function () { positionid = this.innerText.split("|")[1]; };
      }
      function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + positionid); }
      // 审批意见's opinion, which 同意 and 不同意 post with (feedback).
      function f_setFeedback(text) { document.getElementById("feedback").value = text; }
    </script>
    <a href="PositionPlanManage_Edit.aspx?PositionID=" target="_blank" onclick="go(this)">修改编制</a>
    <a href="PositionPlan_Add.aspx?unitCode=<%= unitCode.Value %>&amp;id=" target="_blank" onclick="go(this)">新建职位</a>
    <a href="DropPositionPlan.aspx?IsInPlanManage=true&amp;id=" target="_blank" onclick="go(this)">删除职位</a>
    <a href="PositionPlan.aspx?FromPlanManage=Yes&amp;positionID=" target="_blank" onclick="go(this)">人员配置</a>
    <a href="PositionPlan_NoPass.aspx" target="_blank">未通过的人力规划</a>
    <a href="PositionPlan_Run.aspx" target="_blank">启动年度人力规划</a>
    <a href="ImportPositionPlan.aspx" target="_blank">导入</a>
    <a href="PositionPlan_Approve.aspx" onclick="window.open(this.href); return false;">审批意见</a>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="ListPosWithNoMember.aspx" target="_blank">负责人空缺的职位</a>
  </form>
</body>
</html>
