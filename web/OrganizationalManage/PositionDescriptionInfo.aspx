<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescriptionInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescriptionInfo</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtOrgUnitName" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
    <asp:TextBox id="txtPurpose" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" /> <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <asp:LinkButton id="lbSave" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" /> <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="fdata" runat="server" />
    <input type="hidden" id="jobName" runat="server" />
    <input type="hidden" id="jobUnit" runat="server" />
    <input type="hidden" id="jobValidateDate" runat="server" />
    <input type="hidden" id="jobDuty" runat="server" />
    <input type="hidden" id="jobOtherSkills" runat="server" />
    <input type="hidden" id="jobRemark" runat="server" />
    <input type="hidden" id="jobSkills" runat="server" />
    <input type="hidden" id="jobPurpose" runat="server" />
    <input type="hidden" id="AbleEdit" runat="server" />
    <iframe src="PositionDescriptionDutyList.aspx?PositionID=<%= m_PositionID %>&amp;AbleEdit=<%= AbleEdit.Value %>"></iframe>
    <iframe src="PositionDescriptionSkillsList.aspx?PositionID=<%= m_PositionID %>&amp;AbleEdit=<%= AbleEdit.Value %>"></iframe>
    <iframe src="PositionDescriptionRequireList.aspx?PositionID=<%= m_PositionID %>&amp;AbleEdit=<%= AbleEdit.Value %>"></iframe>
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
