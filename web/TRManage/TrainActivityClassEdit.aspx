<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TRManage.TrainActivityClassEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityClassEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="CancleBtn" runat="server" />
    <asp:RegularExpressionValidator id="revEndTime" runat="server" ControlToValidate="txtEndTime" />
    <asp:RegularExpressionValidator id="revBeginTime" runat="server" ControlToValidate="txtBeginTime" />
    <asp:RequiredFieldValidator id="ClassName_RFV" runat="server" ControlToValidate="txtClass" />
    <asp:TextBox id="txtClass" runat="server" />
    <a href="javascript:void window.open('TrainClassTypeTree.aspx?from=TrainActivityClassEdit&amp;code=<%= RangesCode %>')">选择课程</a>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="SaveSuccess" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="activityId" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <input type="hidden" id="PageSize" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtPurpose" runat="server" />
    <asp:TextBox id="txtMemo" runat="server" />
    <asp:TextBox id="txtHours" runat="server" />
    <asp:TextBox id="txtBeginTime" runat="server" />
    <asp:TextBox id="txtEndTime" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <a href="#" onclick="F7Open('classtype', false, 'f_setClassType', '', 'D2EE548F-2598-4007-BB8C-17F1BADCF344'); return false;">选择课程性质</a>
    <asp:TextBox id="txtTrainType" runat="server" />
    <a href="#" onclick="F7Open('traintype', false, 'f_setTrainType', '', '6CAFD403-E4FF-4369-B6B2-88151C509438'); return false;">选择培训类别</a>
    <script type="text/javascript">
      // 课程性质、培训类别（F7 页 classtype、traintype，参数为其基础资料类别）交回所选的一项：ID 入保存所读的 hdClassTypeId、hdTrainTypeId
      function f_setClassType(ids, names) { document.getElementById("hdClassTypeId").value = ids[0]; document.getElementById("txtClassType").value = names[0]; }
      function f_setTrainType(ids, names) { document.getElementById("hdTrainTypeId").value = ids[0]; document.getElementById("txtTrainType").value = names[0]; }
      // 课程选择（TrainClassTypeTree 中课程列表的确定）交回所选课程，再由 lknSelectClass 带出课程的内容、课时、费用与类型
      function f_setClass(id, name) { document.getElementById("hdClassId").value = id; document.getElementById("txtClass").value = name; __doPostBack("lknSelectClass", ""); }
    </script>
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
    <input type="hidden" id="hasCompleted" runat="server" />
    <input type="hidden" id="SubPageSize" runat="server" />
    <input type="hidden" id="checkid" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <kdweb:DatePicker id="dpStartDate" for="hdStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdClassId" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <asp:TextBox id="txtCost" runat="server" />
    <asp:TextBox id="txtInstructor" runat="server" />
    <asp:TextBox id="txtAddress" runat="server" />
    <asp:CheckBox id="cbCertificate" runat="server" />
    <asp:CheckBox id="cbContract" runat="server" />
    <asp:TextBox id="txtOrganizingDept" runat="server" />
    <asp:TextBox id="txtOrganizingPrincipal" runat="server" />
    <input type="text" id="lbShowText" runat="server" />
    <img id="Img1" runat="server" />
    <img id="Img2" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <input type="hidden" id="txtOrganizingDeptID" runat="server" />
    <input type="hidden" id="txtOrganizingPrincipalID" runat="server" />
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
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lknSelectClass" runat="server" />
  </form>
</body>
</html>
