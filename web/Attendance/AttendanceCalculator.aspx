<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceCalculator" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceCalculator</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="drpDisplayItems" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:RadioButtonList id="rd_operator" runat="server" />
    <asp:RadioButtonList id="rd_selected" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" />
      // 计算方式"数值,项目,运算符,范围,"交回打开本页的修改页面
      if (typeof pageReturnValue == "string" && window.opener && opener.f_caculator) opener.f_caculator(pageReturnValue);</script>
    <asp:LinkButton id="lbSave" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSave', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
