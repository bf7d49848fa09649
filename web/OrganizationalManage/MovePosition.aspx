<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.MovePosition" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MovePosition</title>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
    // PositionTree's 确定: the new upper post, which 确定 (LinkButton1) moves the post under.
    function f_setPosition(id, name) { document.getElementById("lbUpPosition").value = name; document.getElementById("hdParentId").value = id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="LinkButton1" runat="server" />
    <input type="hidden" id="hdParentId" runat="server" />
    <asp:TextBox id="lbUpPosition" runat="server" /> <a href="PositionTree.aspx" onclick="window.open(this.href); return false;">选择上级职位</a>
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" OnClientClick="__doPostBack('LinkButton1', ''); return false;" runat="server" />
    <asp:CheckBox id="chbRedely" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
