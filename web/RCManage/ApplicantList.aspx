<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbQuery" runat="server" Text="查询" />
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" HeaderText="姓名" />
        <asp:TemplateColumn HeaderText="性别"><ItemTemplate><%# GetSexName((Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="职位"><ItemTemplate><%# GetPositionName((Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="部门"><ItemTemplate><%# GetDeptName((Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="公司"><ItemTemplate><%# GetCompanyName((Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="来源"><ItemTemplate><%# GetComeFromName((Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="appstatus" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <input type="hidden" id="SelectedType" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="ApplicantInfo_Main.aspx" target="frmright">新增</a>
    <a href="#" onclick="window.open('ApplicantInfo_Main.aspx?ApplicantID=' + itemid, 'frmright')">修改</a>
    <a href="#" onclick="window.open('DeleteApplicant.aspx?itemsid=' + itemid)">删除</a>
    <a href="#" onclick="window.open('Applicant2High.aspx?itemsid=' + itemid)">转为高级人才</a>
    <a href="ApplicantImport.aspx" target="_blank">导入</a>
    <a href="ApplicantExport.aspx" target="_blank">导出模板</a>
  </form>
</body>
</html>
