<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalInterviewTrackReport_Advance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalInterviewTrackReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <input type="checkbox" id="chbIsSentDown" runat="server" />
    <erp:KDDropDownList id="kddlIsSentDown" runat="server" />
    <input type="checkbox" id="chbObjectiveCount" runat="server" />
    <erp:KDDropDownList id="kddlObjCount" runat="server" />
    <erp:KDUpDown id="kudObjCount" runat="server" />
    <input type="checkbox" id="chbSentObjCount" runat="server" />
    <erp:KDDropDownList id="kddlSentObjCount" runat="server" />
    <erp:KDUpDown id="kudSentObjCount" runat="server" />
    <erp:KDDropDownList id="kddlIsEnsured" runat="server" />
    <input type="checkbox" id="chbEnsureInterview" runat="server" />
    <input type="hidden" id="hdIterviewXml" runat="server" />
    <erp:KDDropDownList id="kddlInterview" runat="server" />
    <asp:LinkButton id="lbnSelectPeriods" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
