<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtMinNum" runat="server" />
    <asp:TextBox id="txtCompetency" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtCondition" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:CheckBox id="chkPublic" runat="server" />
    <asp:CheckBox id="chkCentificate" runat="server" />
    <asp:CheckBox id="chkContract" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtAim" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <a href="#" onclick="F7Open('classtype', false, 'f_setClassType', '', 'D2EE548F-2598-4007-BB8C-17F1BADCF344'); return false;">选择课程性质</a>
    <asp:TextBox id="txtTrainType" runat="server" />
    <a href="#" onclick="F7Open('traintype', false, 'f_setTrainType', '', '6CAFD403-E4FF-4369-B6B2-88151C509438'); return false;">选择培训类别</a>
    <script type="text/javascript">
      // 课程性质、培训类别（F7 页 classtype、traintype，参数为其基础资料类别）交回所选的一项：ID 入保存所读的 hdClassTypeId、hdTrainTypeId
      function f_setClassType(ids, names) { document.getElementById("hdClassTypeId").value = ids[0]; document.getElementById("txtClassType").value = names[0]; }
      function f_setTrainType(ids, names) { document.getElementById("hdTrainTypeId").value = ids[0]; document.getElementById("txtTrainType").value = names[0]; }
    </script>
    <asp:TextBox id="txtFixedCost" runat="server" />
    <asp:TextBox id="txtPlanHours" runat="server" />
    <asp:TextBox id="txtDownFile" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdRefresh" runat="server" />
    <input type="hidden" id="hdUnitID" runat="server" />
    <input type="hidden" id="hdCompetencyId" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <erp:KDXGrid id="xgEmployee" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn Type="dropdownlist" />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgPosition" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn Type="dropdownlist" />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgTeacher" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgChannel" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgMaterial" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgFile" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:RegularExpressionValidator id="revPlanHours" runat="server" ControlToValidate="txtPlanHours" />
    <asp:RequiredFieldValidator id="rfvCode" runat="server" ControlToValidate="txtCode" />
    <asp:RegularExpressionValidator id="revFixedCost" runat="server" ControlToValidate="txtFixedCost" />
    <asp:RegularExpressionValidator id="revMinNum" runat="server" ControlToValidate="txtMinNum" />
    <img id="imgLookUp" runat="server" />
  </form>
</body>
</html>
