<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.MaintainInterviewProcessRecord" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MaintainInterviewProcessRecord</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="hdInterViewPersonId" runat="server" />
    <input type="hidden" id="hdInterViewPersonIdOld" runat="server" />
    <input type="hidden" id="hdInterViewDate" runat="server" />
    <kdweb:DatePicker id="dpInterViewDate" for="hdInterViewDate"></kdweb:DatePicker>
    <asp:Label id="Sequence" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <asp:TextBox id="InterViewPerson" runat="server" />
    <asp:TextBox id="InterViewTime" runat="server" />
    <asp:TextBox id="InterViewPlace" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Panel id="PanelBtn" runat="server" />
    <asp:RegularExpressionValidator id="revTime" runat="server" ControlToValidate="InterViewTime" />
    <erp:KDErpButton id="imgOK" runat="server" />
    <a href="#" onclick="window.open('InterviewTime.aspx')">面试时间</a>
  </form>
</body>
</html>
