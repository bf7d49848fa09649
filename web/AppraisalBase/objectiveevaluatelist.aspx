<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.ObjectiveEvaluateList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveEvaluateList</title>
  <script type="text/javascript">
    // 选中的方案：点击行首序号（KDGrid 以 itemid 给出该行的 FID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) document.getElementById("hdSchemeID").value = selectedid = a.getAttribute("itemid"); };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FStatus" />
        <asp:BoundColumn DataField="FRemark" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSchemeID" runat="server" />
    <a href="javascript:window.open('ConfigureItemSchemeEdit.aspx')">新增</a>
    <a href="javascript:window.open('ConfigureItemSchemeEdit.aspx?pagetype=modifyname&schemeid=' + selectedid)">修改</a>
    <a href="javascript:window.open('ObjectiveSolutionDrop.aspx?DeleteItemsID=' + selectedid)">删除</a>
    <a href="javascript:window.open('ObjectiveParament.aspx?schemeId=' + selectedid)">目标项目</a>
    <a href="javascript:window.open('PeriodSummaryPrament.aspx?schemeId=' + selectedid)">阶段总结</a>
    <a href="javascript:window.open('ObjectiveViewConfirmPrament.aspx?schemeId=' + selectedid)">面谈确认</a>
  </form>
</body>
</html>
