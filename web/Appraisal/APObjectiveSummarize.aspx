<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APObjectiveSummarize" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APObjectiveSummarize</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdSelfName" runat="server" />
    <input type="hidden" id="hdSelfUnitId" runat="server" />
    <input type="hidden" id="hdSelfUnitName" runat="server" />
    <input type="hidden" id="hdSelfPositionId" runat="server" />
    <input type="hidden" id="hdSelfPositionName" runat="server" />
    <input type="hidden" id="hdSelfEnterDate" runat="server" />
    <input type="hidden" id="hdDirectSuperiorId" runat="server" />
    <input type="hidden" id="hdDirectSuperiorName" runat="server" />
    <input type="hidden" id="hdObjectiveID" runat="server" />
    <input type="hidden" id="hdSummarize" runat="server" />
    <input type="hidden" id="hdAppraiserId" runat="server" />
    <input type="hidden" id="hdSummarizeId" runat="server" />
    <input type="hidden" id="hdObjectSummaryChangeXML" runat="server" />
  </form>
</body>
</html>
