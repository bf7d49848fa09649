<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="ddlObjectiveStatus" runat="server" />
    <asp:LinkButton id="lbCancel" runat="server" />
    <asp:DropDownList id="ddlAppraisalPeriod" runat="server" />
    <asp:LinkButton id="lbPutIn" runat="server" />
    <asp:LinkButton id="lbnAllPutIn" runat="server" />
    <asp:LinkButton id="lbStart" runat="server" />
    <asp:LinkButton id="lbFresh" runat="server" />
    <input type="hidden" id="hdSelectedObjectiveID" runat="server" />
    <input type="hidden" id="currentEmployeeId" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <asp:DropDownList id="ddlPerformers" runat="server" />
    <asp:Literal id="ltNotSendDown" runat="server" />
    <asp:CheckBox id="chkNotShowHistory" runat="server" />
    <input type="hidden" id="hdOrgUnitID" runat="server" />
    <asp:TextBox id="OrgUnitID" runat="server" />
    <asp:LinkButton id="lbChangeUnit" runat="server" />
    <asp:Label id="SelectText" runat="server" />
    <asp:Label id="lblPerformers" runat="server" />
  </form>
</body>
</html>
