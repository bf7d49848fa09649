<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TRManage.QuestionnaireFeedback" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireFeedback</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbNoSubmit" runat="server" />
    <asp:Label id="lbSubmit" runat="server" />
    <asp:Label id="lbCancel" runat="server" />
    <asp:Label id="lbTotal" runat="server" />
    <asp:LinkButton id="lbEnd" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="hdQnLogID" runat="server" />
    <input type="hidden" id="hdEmpID" runat="server" />
  </form>
</body>
</html>
