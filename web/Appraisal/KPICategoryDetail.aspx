<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.KPICategoryDetail" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>KPICategoryDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:Image id="img" runat="server" />
          <a href="KPIModify.aspx?categoryId=<%= CategoryID %>&amp;kpiId=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="KPIDrop.aspx?deleteIDs=<%# Eval("ID") %>" target="_blank">删除</a>
          <a href="KPIChildCreate.aspx?parentID=<%# Eval("ID") %>&amp;parentCode=<%# Server.UrlEncode(Eval("Code").ToString()) %>&amp;categoryID=<%= CategoryID %>&amp;categoryName=<%# Server.UrlEncode(Eval("CategoryName").ToString()) %>" target="_blank">分解</a>
          <a href="KPIChildModify.aspx?parentID=<%# Eval("ID") %>" target="_blank">修改分解</a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="Standard" />
        <asp:TemplateColumn><ItemTemplate><asp:HyperLink id="hplLevel" runat="server" Text='<%# Eval("FLevel") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="KPICategoryCreate.aspx?categoryId=<%= CategoryID %>" target="_blank">新增下级类型</a>
    <a href="KPICategoryDrop.aspx?categoryId=<%= CategoryID %>" target="_blank">删除类型</a>
    <a href="KPICreate.aspx?categoryId=<%= CategoryID %>" target="_blank">新增指标</a>
    <a href="KPIImport.aspx" target="_blank">导入</a>
  </form>
</body>
</html>
