<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.Applicant_List" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Applicant_List</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbConfirm" runat="server" />
    <asp:LinkButton id="lbMothball" runat="server" />
    <asp:LinkButton id="lbconvert2interview" runat="server" />
    <asp:LinkButton id="lbconvert2hive" runat="server" />
    <asp:LinkButton id="lbaddposition" runat="server" />
    <asp:LinkButton id="lb2high" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="positionids" runat="server" />
    <input type="hidden" id="applicantids" runat="server" />
    <input type="hidden" id="activityids" runat="server" />
    <input type="hidden" id="applydates" runat="server" />
    <input type="hidden" id="otherpositions" runat="server" />
    <input type="hidden" id="delflag" runat="server" />
  </form>
</body>
</html>
