<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.ReqApplicationApprove" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqApplicationApprove</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="AppName" runat="server" />
    <asp:TextBox id="txtDepartment" runat="server" />
    <asp:TextBox id="txtAppCode" runat="server" />
    <asp:TextBox id="txtAppEmployeeName" runat="server" />
    <asp:TextBox id="Remark" runat="server" />
    <asp:TextBox id="txtAppReason" runat="server" />
    <asp:TextBox id="txtEnrollDate" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# ((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem).PositionID == Guid.Empty ? ((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem).PositionName : ((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem).ApplyPosition.Name %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetOwnDeptName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetNumber(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEnableDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetRequirementType(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdAppDate" runat="server" />
    <script type="text/javascript">
      function AlertRecordNotFoundError() { alert("该记录不存在，可能刚刚被删除！"); }
      <asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
