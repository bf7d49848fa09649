<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteBatchEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteBatchEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:LinkButton id="lbnSave" runat="server" />
    <input type="hidden" id="hdChangeXML" runat="server" />
  </form>
</body>
</html>
