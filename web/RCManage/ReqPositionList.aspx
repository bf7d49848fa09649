<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqPositionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqPositionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="LbApprove" runat="server" Text="提交" />
    <asp:LinkButton id="LbNoNeed" runat="server" Text="无需求" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# ((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem).PositionID == Guid.Empty ? ((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem).PositionName : ((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem).ApplyPosition.Name %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetOwnDeptName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetNumber(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEnableDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetRequirementType(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="LbDelete" runat="server" Text="删除" />
    <input type="hidden" id="Selects" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <asp:LinkButton id="LbQuery" runat="server" />
    <input type="hidden" id="hidpids" runat="server" />
    <input type="hidden" id="UseWorkFlow" runat="server" />
    <input type="hidden" id="mflag" runat="server" />
    <input type="hidden" id="noticeid" runat="server" />
    <input type="hidden" id="deptid" runat="server" />
    <input type="hidden" id="uid" runat="server" />
    <input type="hidden" id="messageid" runat="server" />
    <input type="hidden" id="dealflag" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; Selects.value = id; } };</script>
    <a href="#" onclick="window.open('ReqPositionEdit.aspx' + location.search + '&amp;mflag=' + mflag.value)">新增</a>
    <a href="#" onclick="window.open('ReqPositionEdit.aspx' + location.search + '&amp;id=' + itemid)">修改</a>
  </form>
</body>
</html>
