<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanContentView" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanContentView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="tbPlanSelf" runat="server" />
    <asp:TextBox id="tbPlanUp" runat="server" />
    <asp:Label id="lbTitleExecutorName" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <asp:Label id="lbPeriod1" runat="server" />
    <asp:Label id="lbExecutorName" runat="server" />
    <asp:Label id="lbSuperiorName" runat="server" />
    <asp:Label id="lbExecutorJobName" runat="server" />
    <asp:Label id="lbSuperiorJobName" runat="server" />
    <asp:Label id="lbMarkType" runat="server" />
    <asp:LinkButton id="lbPreTime" runat="server" />
    <asp:LinkButton id="lbNextTime" runat="server" />
    <asp:LinkButton id="lbEventRecord" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" />
    <asp:DropDownList id="drpExmMode" runat="server" />
    <asp:Panel id="PanelYes" runat="server" />
    <asp:Panel id="PanelInfo" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <asp:TextBox id="tbPlanComplete" runat="server" />
    <asp:TextBox id="tbMeanUp" runat="server" />
    <asp:TextBox id="tbMarkUp" runat="server" />
    <asp:Label id="lbPlan" runat="server" />
    <asp:Label id="lbExecutor" runat="server" />
    <asp:Label id="lbSuperior" runat="server" />
    <asp:Label id="lbExecutorJob" runat="server" />
    <asp:Label id="lbSuperiorJob" runat="server" />
    <asp:Label id="lbPlanSelf" runat="server" />
    <asp:Label id="lbPlanUp" runat="server" />
    <asp:Label id="lbPlanComplete" runat="server" />
    <asp:Label id="lbMeanUp" runat="server" />
    <asp:Label id="lbMarkUp" runat="server" />
    <asp:Label id="lbMarkTypeSet" runat="server" />
    <asp:Label id="lbMarkTypeShow" runat="server" />
  </form>
</body>
</html>
