<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainRequirementEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainRequirementEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RegularExpressionValidator id="revMinNum" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtClassName" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <a href="#" onclick="window.open('ClassTypeTree.aspx'); return false;">选择课程类型</a>
    <script type="text/javascript">
      // 课程类型是课程类别（保存读 hdClassTypeId，载入以 TrainClassType.GetFullName 显示）：类别选择窗口 ClassTypeTree 的确定交回所选类别
      function f_setClassType(id, name) { document.getElementById("hdClassTypeId").value = id; document.getElementById("txtClassType").value = name; }
    </script>
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtAim" runat="server" />
    <asp:TextBox id="txtChannel" runat="server" />
    <asp:TextBox id="txtTeacher" runat="server" />
    <asp:TextBox id="txtContactWay" runat="server" />
    <erp:KDXGrid id="xgClass" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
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
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <input type="hidden" id="hdApplyDate" runat="server" />
    <kdweb:DatePicker id="dpApplyDate" for="hdApplyDate"></kdweb:DatePicker>
    <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:TextBox id="txtPartNum" runat="server" />
    <asp:TextBox id="txtCondition" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:TextBox id="txtNo" runat="server" />
    <asp:TextBox id="txtTrainPlanTime" runat="server" />
    <asp:TextBox id="txtActualizeUnit" runat="server" />
    <asp:TextBox id="txtActualizeUnitManager" runat="server" />
    <asp:TextBox id="txtRequireUnitManager" runat="server" />
    <input type="hidden" id="hdActualizeUnitID" runat="server" />
    <input type="hidden" id="hdActualizeUnitManagerID" runat="server" />
    <input type="hidden" id="hdRequireUnitManagerID" runat="server" />
    <asp:LinkButton id="lbGetActualizeManager" runat="server" />
    <asp:LinkButton id="lbGetRequireUnitManager" runat="server" />
    <asp:RadioButton id="rbBegEndDate" runat="server" />
    <asp:RadioButton id="rbPlanTime" runat="server" />
  </form>
</body>
</html>
