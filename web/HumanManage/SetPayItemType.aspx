<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.SetPayItemType" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetPayItemType</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:TextBox id="txtClsName" runat="server" />
    <input type="checkbox" id="chkSelectAll" runat="server" />
    <input type="hidden" id="hdClsId" runat="server" />
    <input type="hidden" id="hdClsName" runat="server" />
    <asp:LinkButton id="lbFlush" runat="server" />
  </form>
</body>
</html>
