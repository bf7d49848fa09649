<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanEndLeaveSearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanEndLeaveSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="date" id="txtBegin" /> <input type="date" id="txtEnd" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="opener.f_search(document.getElementById('txtBegin').value, document.getElementById('txtEnd').value); window.close(); return false;" />
  </form>
</body>
</html>
