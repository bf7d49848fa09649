<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ContractSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:DropDownList id="ddlcontracttype" AutoPostBack="true" runat="server" />
    <asp:DropDownList id="ddlcontractname" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <script type="text/javascript">
      // 确定 sets m_dictReturn to "contractid|name" and closes: it goes to the opener's f_setContract, with the chosen type
      Object.defineProperty(window, "m_dictReturn", { set: function (v) {
        var t = document.getElementById("ddlcontracttype");
        if (opener) opener.f_setContract(v, t.value, t.selectedIndex < 0 ? "" : t.options[t.selectedIndex].text);
      } });
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
