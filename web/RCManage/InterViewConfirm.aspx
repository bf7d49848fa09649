<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewConfirm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewConfirm</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSelectedApp" TextMode="MultiLine" runat="server" />
    <input type="hidden" id="hdInterviewStartDate" runat="server" />
    <kdweb:DatePicker id="dpInterviewStartDate" for="hdInterviewStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdinterviewCloseDate" runat="server" />
    <kdweb:DatePicker id="dpInterviewCloseDate" for="hdinterviewCloseDate"></kdweb:DatePicker>
    <erp:KDErpButton id="btnInterview" runat="server" />
    <erp:KDErpButton id="imgNoView" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:LinkButton id="lbNoView" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
