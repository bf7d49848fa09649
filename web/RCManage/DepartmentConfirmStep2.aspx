<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.DepartmentConfirmStep2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DepartmentConfirmStep2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <label><input type="radio" name="rdResult" value="1" checked="checked" />通过</label>
    <label><input type="radio" name="rdResult" value="0" />不通过</label>
    面试时间 <input type="datetime-local" id="txtViewTime" />
    <erp:KDErpButton id="imgOk" runat="server" OnClientClick="var r = document.querySelector('input[name=rdResult]:checked').value, t = document.getElementById('txtViewTime').value; if (r == '1') { if (t) r = t.replace('T', ' '); } opener.f_handle(r); window.close(); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
