<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.PersonalRecordQuery" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalRecordQuery</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="drpEmp" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
