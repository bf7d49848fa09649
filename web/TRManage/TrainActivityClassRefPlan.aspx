<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityClassRefPlan" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityClassRefPlan</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassType" />
        <asp:BoundColumn DataField="AverageCost" />
        <asp:BoundColumn DataField="PlanHours" />
        <asp:BoundColumn DataField="PlanStartDate" />
        <asp:BoundColumn DataField="PlanEndDate" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="pick" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdTrainClassId" runat="server" />
    <input type="hidden" id="hdPlanClassId" runat="server" />
    <asp:TextBox id="txtPlanName" runat="server" />
    <img id="Lookup0" runat="server" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <asp:LinkButton id="lbnSelect" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 确定前把勾选的规划课程（行的 itemid）与其课程（行的 classId）以逗号连入 hdPlanClassId、hdTrainClassId
      function f_collect() {
        var plans = [], classes = [], b = document.querySelectorAll("input[name=pick]:checked");
        for (var i = 0; i < b.length; i++) { var r = b[i].closest("tr"); plans.push(r.getAttribute("itemid")); classes.push(r.getAttribute("classId")); }
        document.getElementById("hdPlanClassId").value = plans.join(",");
        document.getElementById("hdTrainClassId").value = classes.join(",");
      }
    </script>
    <erp:KDErpButton id="btnOk" runat="server" OnClientClick="f_collect();" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <a href="#" onclick="window.open('TrainActivityClassSelectPlan.aspx')">选择培训规划</a>
  </form>
</body>
</html>
