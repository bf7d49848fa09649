<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ProcessServiceList2Dict" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessServiceList2Dict</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtServiceName" runat="server" />
    <asp:TextBox id="txtTableName" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" Visible="false" />
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetVariantType(Eval("DataType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><input type="radio" name="rdBizObject" value="<%# Eval("ID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <script type="text/javascript">var pageValueReturn; <asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
