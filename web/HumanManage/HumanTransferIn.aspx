<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanTransferIn" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanTransferIn</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EM_ID" Visible="false" />
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="JobName" />
        <asp:BoundColumn DataField="JobLevelName" />
        <asp:BoundColumn DataField="SpecialityName" />
        <asp:BoundColumn DataField="pay" />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgItemList1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EM_ID" Visible="false" />
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName1" />
        <asp:BoundColumn DataField="PName1" />
        <asp:BoundColumn DataField="JobName1" />
        <asp:BoundColumn DataField="JobLevelName1" />
        <asp:BoundColumn DataField="SpecialityName1" />
        <asp:BoundColumn DataField="pay1" />
      </Columns>
    </kd:KDGrid>
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:TextBox id="txtNewCompensation" runat="server" />
    <asp:TextBox id="txtReason" runat="server" />
    <asp:TextBox id="txtType" runat="server" />
    <asp:TextBox id="txtSpeciality" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:TextBox id="txtTransferInType" runat="server" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdTransferOutID" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdTypeId" runat="server" />
    申请日期 <input type="hidden" id="hdApplyDate" runat="server" /><kdweb:DatePicker id="dpApplyDate" for="hdApplyDate"></kdweb:DatePicker>
    生效日期 <input type="hidden" id="hdEffectDate" runat="server" /><kdweb:DatePicker id="dpEffectDate" for="hdEffectDate"></kdweb:DatePicker>
    调入日期 <input type="hidden" id="hdtoDate" runat="server" /><kdweb:DatePicker id="dptoDate" for="hdtoDate"></kdweb:DatePicker>
    薪资生效日期 <input type="hidden" id="hdPAEffectDate" runat="server" /><kdweb:DatePicker id="dpPAEffectDate" for="hdPAEffectDate"></kdweb:DatePicker>
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdSpecialityId" runat="server" />
    <input type="hidden" id="hdtxtTransferInType" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSetPosition" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:RangeValidator id="rvNewCompensation" runat="server" ControlToValidate="txtNewCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:Literal id="ltMsg" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
