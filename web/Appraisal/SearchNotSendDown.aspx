<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SearchNotSendDown" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SearchNotSendDown</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolution" runat="server" />
    <asp:DropDownList id="ddlPeriod" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbSend" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:CheckBox id="chkChecked" runat="server" />
    <asp:CheckBox id="chkObjectSender" runat="server" />
    <asp:CheckBox id="chkSendPerson" runat="server" />
    <input type="hidden" id="hdRecipientId" runat="server" />
    <input type="hidden" id="hdSelectedId" runat="server" />
    <input type="hidden" id="hdSendType" runat="server" />
    <input type="hidden" id="hdSelectedDataSource" runat="server" />
    <asp:TextBox id="txtRecipient" runat="server" />
    <asp:Panel id="pnlVisible" runat="server" />
    <asp:Label id="lblStarNote" runat="server" />
  </form>
</body>
</html>
