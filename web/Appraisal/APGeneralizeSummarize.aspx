<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APGeneralizeSummarize" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APGeneralizeSummarize</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:TextBox id="txtSummarize" runat="server" />
    <asp:Label id="labUpdateDate" runat="server" />
    <input type="hidden" id="hdSelfName" runat="server" />
    <input type="hidden" id="hdSelfUnitId" runat="server" />
    <input type="hidden" id="hdSelfUnitName" runat="server" />
    <input type="hidden" id="hdSelfPositionId" runat="server" />
    <input type="hidden" id="hdSelfPositionName" runat="server" />
    <input type="hidden" id="hdSelfEnterDate" runat="server" />
    <input type="hidden" id="hdDirectSuperiorId" runat="server" />
    <input type="hidden" id="hdDirectSuperiorName" runat="server" />
  </form>
</body>
</html>
