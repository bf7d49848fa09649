<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.ClassTypeTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>培训课程类别</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdTreeView" runat="server" />
    <p>
      <erp:KDErpButton id="imgBtn1" runat="server" />
      <erp:KDErpButton id="imgBtn2" runat="server" />
    </p>
  </form>
</body>
</html>
