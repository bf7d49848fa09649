<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiTypeObject" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiTypeObject</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdSelect" runat="server" />
    <input type="hidden" id="hdWhere" runat="server" />
    <input type="hidden" id="hdSort" runat="server" />
    <input type="hidden" id="hdAdvance" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:TemplateColumn><ItemTemplate><a href="BusiTypeModify.aspx?id=<%# Eval("ID") %>&amp;objTypeId=<%= ViewState["objType"] %>" target="_blank"><%# Eval("Name") %></a>
          <a href="BusiTypeDrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a>
          <a href="BusiItemList.aspx?busiTypeId=<%# Eval("ID") %>&amp;objType=<%= ViewState["objType"] %>" target="_blank">统计项目</a>
          <a href="BusiEmployeeList.aspx?busiTypeId=<%# Eval("ID") %>&amp;objType=<%= ViewState["objType"] %>" target="_blank"><%= ViewState["objType"].ToString() == "2" ? "组织单元" : "职员" %></a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><%# IsForbid(Eval("IsForbid").ToString()) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
