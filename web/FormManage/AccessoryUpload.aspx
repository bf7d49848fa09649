<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormManage.AccessoryUpload" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryUpload</title>
  <script type="text/javascript">function GOTO(url) { window.location.href = url; }</script>
</head>
<body>
  <form id="Form1" runat="server" enctype="multipart/form-data">
    <asp:Panel id="container" runat="server">
      <input type="file" id="UploadedFile" runat="server" />
      <erp:KDErpButton id="ImageButton1" runat="server" />
    </asp:Panel>
    <asp:DataGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# ShowControl(Eval("FID").ToString(), Eval("flag").ToString(), Eval("FFileName").ToString()) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FFileName" />
        <asp:BoundColumn DataField="FFileSize" />
        <asp:BoundColumn DataField="FUploadDate" />
        <asp:BoundColumn DataField="FCreatorName" />
      </Columns>
    </asp:DataGrid>
  </form>
</body>
</html>
