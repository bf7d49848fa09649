<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.PositionDescExtraReqOrder" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescExtraReqOrder</title>
  <script type="text/javascript">
    // The requirements' order as the list shows it: 上移/下移 move the chosen one; 确定 posts "id,order;..." in hdExReqIDOeder.
    function f_move(step) {
      var list = document.getElementById("TitleList"), i = list.selectedIndex, j = i + step;
      if (i < 0 || j < 0 || j >= list.options.length) return;
      var o = list.options[i];
      list.removeChild(o);
      list.insertBefore(o, list.options[j] || null);
      list.selectedIndex = j;
    }
    function f_order() {
      var list = document.getElementById("TitleList"), s = "";
      for (var i = 0; i < list.options.length; i++) s += list.options[i].value + "," + (i + 1) + ";";
      document.getElementById("hdExReqIDOeder").value = s;
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DropDownList id="txtLevel" runat="server" />
    <asp:Literal id="lterrmsg" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
    <erp:KDErpButton id="imgBtnSure" OnClientClick="f_order();" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <input type="hidden" id="hdExReqIDOeder" runat="server" />
    <input type="hidden" id="hdExtraReqID" runat="server" />
    <asp:ListBox id="TitleList" runat="server" />
    <a href="javascript:f_move(-1)">上移</a> <a href="javascript:f_move(1)">下移</a>
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
