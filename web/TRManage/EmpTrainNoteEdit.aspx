<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtClassName" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtPurpose" runat="server" />
    <asp:TextBox id="txtAppraisal" runat="server" />
    <asp:TextBox id="txtEmpType" runat="server" />
    <asp:TextBox id="txtEnter" runat="server" />
    <asp:TextBox id="txtInPos" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:TextBox id="txtJobType" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtActivityStatus" runat="server" />
    <asp:TextBox id="txtClassCode" runat="server" />
    <asp:TextBox id="txtClassTypeCode" runat="server" />
    <asp:TextBox id="txtClassTypeName" runat="server" />
    <asp:TextBox id="txtTrainCost" runat="server" />
    <asp:TextBox id="txtTeacherCost" runat="server" />
    <asp:TextBox id="txtMaterialCost" runat="server" />
    <asp:TextBox id="txtPlaceCost" runat="server" />
    <asp:TextBox id="txtMachineCost" runat="server" />
    <asp:TextBox id="txtStationeryCost" runat="server" />
    <asp:TextBox id="txtBusinessCost" runat="server" />
    <asp:TextBox id="txtEaterCost" runat="server" />
    <asp:TextBox id="txtOtherCost" runat="server" />
    <asp:TextBox id="txtTeacherCode" runat="server" />
    <asp:TextBox id="txtTeacherName" runat="server" />
    <asp:TextBox id="txtChannelName" runat="server" />
    <asp:TextBox id="txtChannelTypeName" runat="server" />
    <asp:TextBox id="txtTrainPlace" runat="server" />
    <asp:TextBox id="txtClassHours" runat="server" />
    <asp:TextBox id="txtEmpName" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtMemo" runat="server" />
    <asp:TextBox id="txtNote" runat="server" />
    <asp:TextBox id="txtAttendRecord" runat="server" />
    <asp:TextBox id="txtAttendMemo" runat="server" />
    <asp:TextBox id="txtExam" runat="server" />
    <asp:TextBox id="txtExamScore" runat="server" />
    <asp:TextBox id="txtRTimes" runat="server" />
    <asp:TextBox id="txtRealTimes" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <kdweb:DatePicker id="dpStartDate" for="hdStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdWriteDate" runat="server" />
    <kdweb:DatePicker id="dpWriteDate" for="hdWriteDate"></kdweb:DatePicker>
    <asp:TextBox id="starttime" runat="server" />
    <asp:TextBox id="endtime" runat="server" />
    <asp:RegularExpressionValidator id="revStartTime" runat="server" ControlToValidate="starttime" />
    <asp:RegularExpressionValidator id="revEndTime" runat="server" ControlToValidate="endtime" />
    <asp:RegularExpressionValidator id="revScore" runat="server" ControlToValidate="txtExamScore" />
    <input type="hidden" id="hdNoteLogTime" runat="server" />
    <input type="hidden" id="noteid" runat="server" />
    <input type="hidden" id="hdSave" runat="server" />
    <input type="hidden" id="hdChannelID" runat="server" />
    <input type="hidden" id="hdTeacherID" runat="server" />
    <input type="hidden" id="hdTabID" runat="server" />
    <asp:DropDownList id="drpAttendee" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpStatus" runat="server" />
    <asp:DropDownList id="drpIsPass" runat="server" />
    <asp:DropDownList id="drpReason" runat="server" />
    <asp:DropDownList id="drpHasCertificate" runat="server" />
    <asp:DropDownList id="drpHasContract" runat="server" />
    <asp:DropDownList id="ddlMarkCode" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript">
      // 保存时该员工在这段时间里已有这门课程的培训记录
      function f_AlertMess() { alert("该员工在此期间已有该课程的培训记录，保存失败！"); }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdExamClassID" runat="server" />
    <input type="hidden" id="vflag" runat="server" />
    <hr:OrganizationalSingletonInputControl id="NoteEx" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <a href="#" onclick="F7Open('classtype', false, 'f_setClassType', '', 'D2EE548F-2598-4007-BB8C-17F1BADCF344'); return false;">选择课程性质</a>
    <asp:TextBox id="txtTrainType" runat="server" />
    <a href="#" onclick="F7Open('traintype', false, 'f_setTrainType', '', '6CAFD403-E4FF-4369-B6B2-88151C509438'); return false;">选择培训类别</a>
    <script type="text/javascript">
      // 课程性质、培训类别（F7 页 classtype、traintype，参数为其基础资料类别）交回所选的一项：ID 入保存所读的 hdClassTypeId、hdTrainTypeId
      function f_setClassType(ids, names) { document.getElementById("hdClassTypeId").value = ids[0]; document.getElementById("txtClassType").value = names[0]; }
      function f_setTrainType(ids, names) { document.getElementById("hdTrainTypeId").value = ids[0]; document.getElementById("txtTrainType").value = names[0]; }
    </script>
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
  </form>
</body>
</html>
