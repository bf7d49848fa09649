<%@ Control Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.GroupArchitectureViewSetting" %>
<asp:LinkButton id="lbSave" runat="server" />
<asp:CheckBox id="OrgGroupViewSetting" runat="server" />
<asp:CheckBox id="PositionGroupViewSetting" runat="server" />
<asp:CheckBox id="EmpGroupViewSetting" runat="server" />
<asp:Literal id="ltscript" runat="server" />
