<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalResultModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <erp:KDErpButton id="btnCaculate" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdArrayID" runat="server" />
    <input type="hidden" id="hdArrayObjectiveScore" runat="server" />
    <input type="hidden" id="hdArraySurveyScore" runat="server" />
    <input type="hidden" id="hdArrayTotalScore" runat="server" />
    <input type="hidden" id="hdArrayToTalEditScore" runat="server" />
    <input type="hidden" id="hdArrayConvertResult" runat="server" />
    <input type="hidden" id="hdGatherIds" runat="server" />
  </form>
</body>
</html>
