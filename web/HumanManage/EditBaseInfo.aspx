<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EditBaseInfo" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EditBaseInfo</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 唯一标识（证件类别 hdtype：1 身份证，3 护照）：选中一项，另一项取消
    function selectChanged(id) {
      document.getElementById("rbIDName").checked = id == "rbIDName";
      document.getElementById("rbPassport").checked = id == "rbPassport";
      document.getElementById("hdtype").value = id == "rbPassport" ? 3 : 1;
    }
    // 证件号码离开时：身份证号应为 15 位数字或 17 位数字加校验位（推断）
    function checkIt(id) {
      var v = document.getElementById(id).value;
      if (id == "txtIDName" && v != "" && !/^(\d{15}|\d{17}[\dXx])$/.test(v)) alert("身份证号码不正确！");
    }
    // 生成代码之后：重新打开本页，显示新代码
    function f_Refresh() { window.location.replace(window.location.href); }
  </script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="EditBaseInfo" runat="server">
    <asp:TextBox id="txtIDName" runat="server" />
    <asp:TextBox id="txtPassportNum" runat="server" />
    <asp:TextBox id="emNativePlace" runat="server" />
    <asp:TextBox id="emEverName" runat="server" />
    <asp:TextBox id="emBirthPlace" runat="server" />
    <asp:DropDownList id="emSexDr" runat="server" />
    <asp:TextBox id="emMobile" runat="server" />
    <asp:TextBox id="emTel" runat="server" />
    <asp:TextBox id="emHeight" runat="server" />
    <asp:TextBox id="emBankName" runat="server" />
    <asp:TextBox id="emBankAccountNum" runat="server" />
    <asp:TextBox id="emSocialSecuityNum" runat="server" />
    <asp:TextBox id="emIDAddress" runat="server" />
    <asp:TextBox id="txtEmployeeTypeCategory" runat="server" />
    <asp:TextBox id="txtEmployeeTypeLevel" runat="server" />
    <input type="hidden" id="hdtype" runat="server" />
    <asp:RadioButton id="rbIDName" runat="server" />
    <asp:RadioButton id="rbPassport" runat="server" />
    <script type="text/javascript">
      // 证件类别（hdtype）：1 身份证，3 护照，取所选的一项
      document.getElementById("hdtype").value = document.getElementById("rbPassport").checked ? 3 : 1;
    </script>

    <asp:TextBox id="emAddress" runat="server" />
    <asp:TextBox id="emPostalCode" runat="server" />
    <asp:TextBox id="emEmail" runat="server" />
    <asp:TextBox id="txtEmployeeTypeDr" runat="server" />
    <input type="hidden" id="hdEmployeeTypeDr" runat="server" />
    <a href="javascript:window.open('PositionTitleSelect.aspx')">选择职称</a>
    <a href="javascript:window.open('../SysSetting/EmployeeTableSingletonInputAttach.aspx?TableID=F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F&EmployeeID=<%= Request["EmployeeID"] %>&DisplayAll=True')">信息附表</a>

    <script type="text/javascript">
      // 职称：PositionTitleSelect 交回所选职称的 ID 与名称，回发 Linkbutton2 取其类别与级别
      function f_setTitle(id, name) { document.getElementById("hdEmployeeTypeDr").value = id; document.getElementById("txtEmployeeTypeDr").value = name; __doPostBack("Linkbutton2", ""); }
    </script>

    <input type="hidden" id="emStartworkTime" runat="server" />
    <input type="hidden" id="emAwardDate" runat="server" />
    <kdweb:DatePicker id="dpAwardDate" for="emAwardDate"></kdweb:DatePicker>
    <asp:TextBox id="emContinueWorkTime" runat="server" />
    <asp:TextBox id="emWorkTerm" runat="server" />
    <asp:TextBox id="emIDCardAddress" runat="server" />
    <asp:TextBox id="emNowWorkSpeciality" runat="server" />
    <input type="hidden" id="emBirthday" runat="server" />
    <asp:DropDownList id="emNationalityDr" runat="server" />
    <asp:DropDownList id="emBloodType" runat="server" />
    <asp:DropDownList id="emHealthDr" runat="server" />
    <asp:DropDownList id="emMarriedStatusDr" runat="server" />
    <asp:DropDownList id="emFamilyOriginDr" runat="server" />
    <asp:DropDownList id="emPersonalIngredientDr" runat="server" />
    <asp:DropDownList id="emEngagerTypeDr" runat="server" />
    <asp:DropDownList id="emContractTypeDr" runat="server" />
    <asp:DropDownList id="emPoliticsDr" runat="server" />
    <asp:TextBox id="txtDiplomaDegree" runat="server" />
    <asp:Button id="Button1" runat="server" Text="保存" />
    <asp:Button id="Button2" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="emEmail" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="emPostalCode" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="emHeight" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="emContinueWorkTime" Type="Integer" MinimumValue="0" MaximumValue="255" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator5" runat="server" ControlToValidate="emMobile" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator6" runat="server" ControlToValidate="emTel" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="emName" />
    <asp:Image id="Photo" runat="server" />
    <a href="javascript:window.open('AddPhoto.aspx?emid=<%= Request["EmployeeID"] %>')">更换照片</a>

    <asp:Repeater id="tablelist" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:LinkButton id="lbnDeleteEmployee" runat="server" Text="删除职员" />
    <asp:LinkButton id="Linkbutton2" runat="server" />
    <asp:LinkButton id="LbGenerateCoding" runat="server" Text="生成代码" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript"><asp:Literal id="ltscript1" runat="server" /></script>
    <asp:TextBox id="emCode" runat="server" />
    <asp:TextBox id="emName" runat="server" />
    <asp:TextBox id="txtK3Number" runat="server" />
    <hr:OrganizationalSingletonInputControl id="SingletonInput" runat="server" />
    <hr:OrganizationalSingletonInputControl id="EmployeeBaseInfo" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="hdBirthday" runat="server" />
    <input type="hidden" id="hdWorkTime" runat="server" />
  </form>
</body>
</html>
