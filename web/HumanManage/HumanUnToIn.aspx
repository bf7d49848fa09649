<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanUnToIn" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanUnToIn</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="JobName" />
        <asp:BoundColumn DataField="JobLevelName" />
        <asp:BoundColumn DataField="SpecialityName" />
        <asp:BoundColumn DataField="EnterDate" />
      </Columns>
    </kd:KDGrid>
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:TextBox id="txtNewCompensation" runat="server" />
    <asp:TextBox id="txtOldCompensation" runat="server" />
    <asp:TextBox id="txtSpeciality" runat="server" />
    <asp:TextBox id="txtReason" runat="server" />
    <asp:TextBox id="txtType" runat="server" />
    <asp:TextBox id="txtEmpType" runat="server" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdTypeId" runat="server" />
    申请日期 <input type="hidden" id="hdApplyDate" runat="server" /><kdweb:DatePicker id="dpApplyDate" for="hdApplyDate"></kdweb:DatePicker>
    薪资生效日期 <input type="hidden" id="hdPaDate" runat="server" /><kdweb:DatePicker id="dpPaDate" for="hdPaDate"></kdweb:DatePicker>
    生效日期 <input type="hidden" id="hdEffectDate" runat="server" /><kdweb:DatePicker id="dpEffectDate" for="hdEffectDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSpecialityId" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdEmpType" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSetPosition" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:RangeValidator id="rvNewCompensation" runat="server" ControlToValidate="txtNewCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:RangeValidator id="rvOldCompensation" runat="server" ControlToValidate="txtOldCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:Literal id="ltMsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
