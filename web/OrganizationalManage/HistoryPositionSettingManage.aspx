<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.HistoryPositionSettingManage" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HistoryPositionSettingManage</title>
  <script type="text/javascript">
    // Before 确定 posts: the chosen year (the list's text) in hdYearValue, the twelve months' headcounts
    // (the boxes 0_TextBox … 11_TextBox) in hdMonthValue, "|" between them.
    function f_setValues() {
      var y = document.getElementById("ddlYear"), m = [];
      document.getElementById("hdYearValue").value = y.options[y.selectedIndex].text;
      for (var i = 0; i < 12; i++) { var b = document.getElementById(i + "_TextBox"); m.push(b ? b.value : ""); }
      document.getElementById("hdMonthValue").value = m.join("|");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPosName" runat="server" />
    <asp:DropDownList id="ddlYear" runat="server" />
    <asp:Table id="tableHeader" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <erp:KDErpButton id="btnOk" OnClientClick="f_setValues();" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:CheckBox id="rbnContinue" runat="server" />
    <input type="hidden" id="hdMonthValue" runat="server" />
    <input type="hidden" id="hdYearValue" runat="server" />
    <input type="hidden" id="hdStartYear" runat="server" />
    <input type="hidden" id="hdStartMonth" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
