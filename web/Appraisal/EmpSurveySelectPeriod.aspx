<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmpSurveySelectPeriod" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpSurveySelectPeriod</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:CheckBox id="cbxIsShowExaminingPeriod" runat="server" />
  </form>
</body>
</html>
