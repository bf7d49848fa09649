<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeWorkInfo" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeWorkInfo</title>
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
    <input type="hidden" id="hdEnterDate" runat="server" />
    <input type="hidden" id="hdIndueDate" runat="server" />
    <input type="hidden" id="hdInPositionDate" runat="server" />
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
    <asp:Literal id="initm" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="psid" runat="server" />
    <asp:DataList id="dlup" runat="server" />
    <input type="hidden" id="hdEnterGroupDate" runat="server" />
    <asp:TextBox id="txtGroupSur" runat="server" />
    <input type="hidden" id="hdEnterDeptDate" runat="server" />
    <asp:TextBox id="txtDeptSur" runat="server" />
    <input type="hidden" id="hdReEnterGroupDate" runat="server" />
    <asp:TextBox id="txttransferoutposition" runat="server" />
    <asp:TextBox id="txttransferinposition" runat="server" />
    <asp:TextBox id="txttransferinunitnum" runat="server" />
    <asp:TextBox id="txttransferinpositionnum" runat="server" />
    <asp:TextBox id="txttransferunit" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="hdInJobDate" runat="server" />
    <asp:TextBox id="txtEmpType" runat="server" />
    <input type="hidden" id="hdEmpTypeValue" runat="server" />
    <input type="hidden" id="hdInJobLevelDate" runat="server" />
    <asp:TextBox id="txtEmpJobGrade" runat="server" />
    <asp:DropDownList id="drpIsReview" runat="server" />
    <input type="hidden" id="hdReviewStartDate" runat="server" />
    <input type="hidden" id="hdReviewEndDate" runat="server" />
    <input type="hidden" id="hdSLTypeID" runat="server" />
    <asp:TextBox id="txtSLTypeName" runat="server" />
    <asp:TextBox id="txtUnitFullName" runat="server" />
    <asp:TextBox id="txtHireUnitFullName" runat="server" />
  </form>
</body>
</html>
