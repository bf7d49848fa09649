<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.CreateForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateForm</title>
</head>
<body>
  <form id="Form1" runat="server" enctype="multipart/form-data">
    <asp:Label id="Message" runat="server" />
    <input type="file" id="UploadFile" runat="server" />
    <asp:RadioButtonList id="rdcharset" runat="server">
      <asp:ListItem Value="UTF-8" Selected="True">UTF-8</asp:ListItem>
      <asp:ListItem Value="GB2312">GB2312</asp:ListItem>
      <asp:ListItem Value="GB18030">GB18030</asp:ListItem>
    </asp:RadioButtonList>
    <erp:KDErpButton id="ImageButton1" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <script>var m_dictReturn; <asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
