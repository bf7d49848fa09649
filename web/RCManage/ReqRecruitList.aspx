<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqRecruitList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqRecruitList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetUnitName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStartDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEndDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatusName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DataGrid id="dgItemList" runat="server" AutoGenerateColumns="true" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="LinkDelete" runat="server" Text="删除" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="ReqRecruitEdit.aspx">新增</a>
    <a href="#" onclick="location.href = 'ReqRecruitEdit.aspx?logid=' + itemid">修改</a>
    <a href="#" onclick="location.href = 'ReqRecruitEdit.aspx?flag=view&amp;logid=' + itemid">查看</a>
    <a href="#" onclick="location.href = 'ReqRecruitNotice.aspx?logid=' + itemid">发送征集通知</a>
    <a href="#" onclick="window.open('ReqNoticeReply.aspx?logid=' + itemid)">过程控制</a>
    <a href="#" onclick="window.open('RequirementSum.aspx?rqid=' + itemid)">需求汇总</a>
  </form>
</body>
</html>
