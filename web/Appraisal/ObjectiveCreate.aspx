<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveCreate</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:TextBox id="txtCategory" runat="server" />
    <asp:DropDownList id="ddlPeriod" runat="server" />
    <asp:DropDownList id="ddlSolution" runat="server" />
    <asp:TextBox id="txtPercent" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:TextBox id="txtCreator" runat="server" />
    <asp:TextBox id="txtPerformerPosition" runat="server" />
    <asp:TextBox id="txtCreatorPosition" runat="server" />
    <asp:TextBox id="txtLeftWeight" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtSendDownWeight" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtAppraiser" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <input type="hidden" id="hdCreateID" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <input type="hidden" id="hdDate1" runat="server" />
    <kdweb:DatePicker id="dpDate1" for="hdDate1"></kdweb:DatePicker>
    <input type="hidden" id="hdCanSendDown" runat="server" />
    <input type="hidden" id="hdSendDown" runat="server" />
    <label id="lblSendDown"><input type="checkbox" id="cbxSendDown" onclick="document.getElementById('hdSendDown').value = this.checked ? 'true' : 'false';" />下达</label>
    <script type="text/javascript">
      // 能下达时（代码不把 hdCanSendDown 置为 false）勾选“下达”即在 hdSendDown 置 true，保存时目标随即下达
      if (document.getElementById('hdCanSendDown').value == 'false') document.getElementById('lblSendDown').style.display = 'none';
    </script>
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <input type="hidden" id="hdFlagValue" runat="server" />
    <input type="hidden" id="hdRefID" runat="server" />
    <input type="hidden" id="hdCategoryId" runat="server" />
    <input type="hidden" id="hdEssentialityId" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="BeCheckerName" runat="server" />
    <asp:Label id="BeCheckerOwnerName" runat="server" />
    <asp:Panel id="pnlUnitSelect" runat="server" />
    <asp:Panel id="pnlEmpSelect" runat="server" />
    <a href="<%= IsUseKPICategory ? "APDObjectiveReferenceCategory.aspx?periodId=" + PeriodID + "&amp;performerId=" + EmployeeID : "SelectObjectiveCategory.aspx" %>" target="_blank">选择目标类型</a>
    <a href="APDObjectiveReferenceCategoryTree.aspx" target="_blank">绩效指标类型</a>
    <a href="ReadKPICategoryDetail.aspx?selectId=<%= hdCategoryId.Value %>" target="_blank">绩效指标</a>
    <a href="ObjectiveRefKPI.aspx?<%= IsUseKPICategory ? "periodKPICategoryId" : "KPICategoryId" %>=<%= hdCategoryId.Value %>" target="_blank">引用指标</a>
    <a href="ObjectiveSelectDuty.aspx?PositionID=<%= PositionID %>&amp;SolutionID=<%= ddlSolution.SelectedValue %>" target="_blank">引用职责</a>
    <a href="ObjectiveSelectSkill.aspx?positionId=<%= PositionID %>" target="_blank">引用能力素质</a>
    <a href="ObjectiveSelectByName.aspx?periodIds=<%= PeriodID %>" target="_blank">引用目标</a>
    <a href="PositionDescription.aspx?emid=<%= EmployeeID %>" target="_blank">职位说明</a>
  </form>
</body>
</html>
