<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionNotIncludeEmployeeSetting" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionNotIncludeEmployeeSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbRemove" runat="server" />
    <asp:LinkButton id="lbSaveSetting" runat="server" />
    <input type="hidden" id="addEmployeeText" runat="server" />
    <input type="hidden" id="removeEmployeeText" runat="server" />
    <input type="hidden" id="restric_from" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="SolutionNotIncludeEmployeeChoose.aspx?SolutionId=<%= Request["SolutionId"] %>&amp;Condition=initial" target="_blank">选择不参评人员</a>
    <a href="SolutionNotIncludeEmployeeSelect.aspx?id=<%= Request["SolutionId"] %>" target="_blank">按组织选择</a>
    <a href="SolutionEmployeeTree.aspx?id=<%= Request["SolutionId"] %>" target="_blank">方案人员</a>
  </form>
</body>
</html>
