<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseFeedback" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseFeedback</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:TextBox id="txtApplicantName" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <input type="hidden" id="hdHappenDate" runat="server" />
    <kdweb:DatePicker id="dpHappenDate" for="hdHappenDate"></kdweb:DatePicker>
    <asp:TextBox id="txtActorPosition" runat="server" />
    <asp:TextBox id="txtActorName" runat="server" />
    <asp:TextBox id="txtRecorderName" runat="server" />
    <erp:KDErpButton id="imgBtnSave" runat="server" />
    <asp:TextBox id="txtPhase" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:DropDownList id="ddlConclusion" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">function OpenOtherOpinion(id) { open('TRMPhaseActivityView.aspx?ApplicantID=' + id); }</script>
    <asp:Literal id="ltIsPub" runat="server" />
    <asp:Literal id="ltResumeAccessory" runat="server" />
    <script type="text/javascript">function getResumeAccessory() { open('ApplicantAccessoryEdit.aspx?ApplicantID=<%= ApplicantID %>&TableID=9B262E37-B055-4C74-8665-BA570919B5A9'); }</script>
    <input type="hidden" id="hdConnectionString" runat="server" />
  </form>
</body>
</html>
