<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HireNotice" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HireNotice</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHireNoticeToOthers" runat="server" OnClientClick="window.open('HireNoticeToOthers.aspx?ItemsID=' + applicantsID); return false;" /><script type="text/javascript">var applicantsID = '<%= ApplicantsID %>';</script>
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtSelectedApp" runat="server" />
    <asp:LinkButton id="lbNoView" runat="server" />
    <input type="hidden" id="hdViewDate" runat="server" />
    <kdweb:DatePicker id="dpViewDate" for="hdViewDate"></kdweb:DatePicker>
    <erp:KDErpButton id="btnHireConfirm" runat="server" />
    <erp:KDErpButton id="btnHireNotice" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <asp:DropDownList id="drphiretype" runat="server" />
    <asp:LinkButton id="lkSaveToPositionDate" runat="server" />
  </form>
</body>
</html>
