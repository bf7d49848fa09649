<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.ApplicantInfo_AllInfor" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo_AllInfor</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="hdApplicantID" runat="server" />
    <asp:TextBox id="txtAllInfor" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
