<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeWorkInfo" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeWorkInfo</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="javascript:window.open('../SysSetting/EmployeeTableSingletonInputAttach.aspx?TableID=261D3997-F993-4AA8-A349-6D79A5F8B0FD&EmployeeID=<%= Request["EmployeeID"] %>&DisplayAll=True')">任职附表</a>

    <asp:TextBox id="txtProbation" runat="server" />
    <asp:Button id="Button1" runat="server" />
    <div id="cerfinfo" runat="server"></div>
    <asp:Button id="Button2" runat="server" />
    <asp:Button id="Button3" runat="server" />
    <asp:Button id="Button4" runat="server" />
    <asp:Label id="msg" runat="server" />
    <asp:DropDownList id="ddlgrade" runat="server" />
    <asp:TextBox id="txtpostion" runat="server" />
    入职日期 <input type="hidden" id="hdEnterDate" runat="server" /><kdweb:DatePicker id="dpEnterDate" for="hdEnterDate"></kdweb:DatePicker>
    转正日期 <input type="hidden" id="hdIndueDate" runat="server" /><kdweb:DatePicker id="dpIndueDate" for="hdIndueDate"></kdweb:DatePicker>
    到岗日期 <input type="hidden" id="hdInPositionDate" runat="server" /><kdweb:DatePicker id="dpInPositionDate" for="hdInPositionDate"></kdweb:DatePicker>
    <input type="hidden" id="hdPositionID" runat="server" />
    <input type="hidden" id="hdEmploymentUnitID" runat="server" />
    <asp:TextBox id="txtCompanySur" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtDepartment" runat="server" />
    <asp:TextBox id="txtEmploymentUnitName" runat="server" />
    <asp:TextBox id="txtUpPostion" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:TextBox id="txtPositionTypeProperty" runat="server" />
    <asp:TextBox id="txtPositionTypeLongevity" runat="server" />
    <hr:OrganizationalSingletonInputControl id="SingletonInput" runat="server" />
    <script type="text/javascript"><asp:Literal id="initm" runat="server" /></script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="psid" runat="server" />
    <asp:DataList id="dlup" runat="server" />
    进入集团日期 <input type="hidden" id="hdEnterGroupDate" runat="server" /><kdweb:DatePicker id="dpEnterGroupDate" for="hdEnterGroupDate"></kdweb:DatePicker>
    <asp:TextBox id="txtGroupSur" runat="server" />
    进入部门日期 <input type="hidden" id="hdEnterDeptDate" runat="server" /><kdweb:DatePicker id="dpEnterDeptDate" for="hdEnterDeptDate"></kdweb:DatePicker>
    <asp:TextBox id="txtDeptSur" runat="server" />
    再入集团日期 <input type="hidden" id="hdReEnterGroupDate" runat="server" /><kdweb:DatePicker id="dpReEnterGroupDate" for="hdReEnterGroupDate"></kdweb:DatePicker>
    <asp:TextBox id="txttransferoutposition" runat="server" />
    <asp:TextBox id="txttransferinposition" runat="server" />
    <asp:TextBox id="txttransferinunitnum" runat="server" />
    <asp:TextBox id="txttransferinpositionnum" runat="server" />
    <asp:TextBox id="txttransferunit" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    任职务日期 <input type="hidden" id="hdInJobDate" runat="server" /><kdweb:DatePicker id="dpInJobDate" for="hdInJobDate"></kdweb:DatePicker>
    <asp:TextBox id="txtEmpType" runat="server" />
    <input type="hidden" id="hdEmpTypeValue" runat="server" />
    任职级日期 <input type="hidden" id="hdInJobLevelDate" runat="server" /><kdweb:DatePicker id="dpInJobLevelDate" for="hdInJobLevelDate"></kdweb:DatePicker>
    <asp:TextBox id="txtEmpJobGrade" runat="server" />
    <asp:DropDownList id="drpIsReview" runat="server" />
    评审开始日期 <input type="hidden" id="hdReviewStartDate" runat="server" /><kdweb:DatePicker id="dpReviewStartDate" for="hdReviewStartDate"></kdweb:DatePicker>
    评审结束日期 <input type="hidden" id="hdReviewEndDate" runat="server" /><kdweb:DatePicker id="dpReviewEndDate" for="hdReviewEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSLTypeID" runat="server" />
    <asp:TextBox id="txtSLTypeName" runat="server" />
    <asp:TextBox id="txtUnitFullName" runat="server" />
    <asp:TextBox id="txtHireUnitFullName" runat="server" />
  </form>
</body>
</html>
