<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmpResume" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpResume</title>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="javascript:window.open('INoteSetting.aspx')">选择模板</a>
    <hrp:CydaLix id="CydaLix1" runat="server" />

    <iframe name="frmData" src="EmpResumeData.aspx" style="display:none"></iframe>

  </form>
</body>
</html>
