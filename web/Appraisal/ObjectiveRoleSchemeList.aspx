<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveRoleSchemeList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveRoleSchemeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:TemplateColumn><ItemTemplate><a href="ObjectiveRoleModify.aspx?schemeID=<%# Eval("FID") %>&amp;schemeName=<%# Server.UrlEncode(Eval("FName").ToString()) %>" target="_blank"><%# Eval("FName") %></a>
          <a href="ObjectiveRoleSchemeDrop.aspx?schemeIds=<%# Eval("FID") %>&amp;schemeNames=<%# Server.UrlEncode(Eval("FName").ToString()) %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FRoles" />
      </Columns>
    </kd:KDGrid>
    <a href="APDObjectiveRoleSchemeAdd.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">新增</a>
  </form>
</body>
</html>
