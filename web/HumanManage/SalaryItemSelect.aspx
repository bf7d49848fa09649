<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.HumanManage.SalaryItemSelect" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SalaryItemSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FClsID" />
        <asp:TemplateColumn><ItemTemplate><a href="javascript:opener.f_setCls('<%# Eval("FClsID") %>', '<%# Eval("FClsName") %>'); window.close();"><%# Eval("FClsName") %></a></ItemTemplate></asp:TemplateColumn>

        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="FYear" />
        <asp:BoundColumn DataField="FPeriod" />
        <asp:BoundColumn DataField="FPutNo" />
        <asp:TemplateColumn><ItemTemplate><%# ConvertData(Eval("FMulti")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
