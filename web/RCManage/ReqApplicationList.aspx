<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqApplicationList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqApplicationList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="LbDelete" runat="server" Text="删除" />
    <asp:LinkButton id="LbQuery" runat="server" />
    <asp:LinkButton id="LbApprove" runat="server" Text="提交" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetDeptName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetAppDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetAppType(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="AppId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; AppId.value = id; } };</script>
    <a href="ReqApplicationEdit.aspx?code=<%= Code %>" target="_blank">新增</a>
    <a href="#" onclick="window.open('ReqApplicationEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('ReqPositionList.aspx?appid=' + itemid + '&amp;apptype=' + row.getAttribute('AppType'))">申请职位</a>
  </form>
</body>
</html>
