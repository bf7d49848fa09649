<%@ Control Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.CCUserAccountList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateColumn />
    <asp:TemplateColumn />
    <asp:TemplateColumn />
  </Columns>
</kd:KDGrid>
