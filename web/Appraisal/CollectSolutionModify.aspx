<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectSolutionModify" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectSolutionModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtStatus" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" />
    <input type="hidden" id="hdSelectedEmIds" runat="server" />
    <input type="hidden" id="tabIndex" runat="server" />
    <input type="hidden" id="hdIsEdit" runat="server" />
    <input type="hidden" id="hdCollectStatus" runat="server" />
    <input type="hidden" id="hdFormulaId" runat="server" />
    <input type="hidden" id="hdCollectFormulaId" runat="server" />
    <kd:KDGrid id="dgActorList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgUnitActorList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgItemFormula" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="../FormulaManage/FormulaEditFrame.aspx?type=1&amp;id=<%# Eval("FormulaID") %>&amp;collectsolutionid=<%= CollectSolutionID %>" target="_blank">汇总公式</a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FItemName" />
        <asp:BoundColumn DataField="FormulaName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbInsertFormula" runat="server" />
    <asp:LinkButton id="lbDeleteFormula" runat="server" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <asp:LinkButton id="lbDropEmployee" runat="server" />
    <asp:LinkButton id="lbAddUnit" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtPeriod" runat="server" />
    <input type="hidden" id="hdPeriodEndDate" runat="server" />
    <input type="hidden" id="hdPeriodStartDate" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
  </form>
</body>
</html>
