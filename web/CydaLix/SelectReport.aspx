<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CydaLix.SelectReport" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SelectReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="CreateTime" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="#" onclick="window.open('CydaLixDataInfo.aspx?Source=open&amp;NoteId=' + itemid)">打开</a>
  </form>
</body>
</html>
