<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractForm</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 金额框：只收数字与小数点（按键、键入后、粘贴后）
    function money_OnKeyPress() { var e = window.event; if (e && e.key && e.key.length == 1 && !/[0-9.]/.test(e.key)) e.preventDefault(); }
    function money_OnKeyUp() { var e = window.event, box = e && e.target; if (box && /[^0-9.]/.test(box.value)) box.value = box.value.replace(/[^0-9.]/g, ""); }
    function money_OnPaste() { var e = window.event, box = e && e.target; setTimeout(function () { if (box) box.value = box.value.replace(/[^0-9.]/g, ""); }, 0); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="lterrmsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
    <asp:LinkButton id="lbsave" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="serialNo" />
    <asp:TextBox id="serialNo" runat="server" />
    <asp:TextBox id="remark" runat="server" />
    <asp:TextBox id="continuereason" runat="server" />
    <asp:TextBox id="changereason" runat="server" />
    <asp:TextBox id="endreason" runat="server" />
    <asp:TextBox id="a_address" runat="server" />
    <asp:TextBox id="b_address" runat="server" />
    <asp:TextBox id="b_cardid" runat="server" />
    <asp:TextBox id="txtEmployeeCode" runat="server" />
    <asp:TextBox id="txtContractInfoName" runat="server" /> <a href="../RCManage/ContractSelect.aspx" onclick="window.open(this.href); return false;">选择合同</a>
    <script type="text/javascript">
      // 合同选择窗口（ContractSelect）的确定交回 "合同ID|名称" 与其合同类别
      function f_setContract(v, categoryId, categoryName) {
        var n = v.split("|");
        document.getElementById("hdContractInfoID").value = n[0]; document.getElementById("txtContractInfoName").value = n.slice(1).join("|");
        document.getElementById("hdCategoryID").value = categoryId; document.getElementById("txtCategoryName").value = categoryName;
      }
    </script>
    <asp:TextBox id="txtCategoryName" runat="server" />
    <asp:TextBox id="txtProbationTime" runat="server" />
    签订日期 <input type="hidden" id="hdSignureDate" runat="server" /><kdweb:DatePicker id="dpSignureDate" for="hdSignureDate"></kdweb:DatePicker>
    终止日期 <input type="hidden" id="hdTerminateDate" runat="server" /><kdweb:DatePicker id="dpTerminateDate" for="hdTerminateDate"></kdweb:DatePicker>
    开始日期 <input type="hidden" id="hdBeginDate" runat="server" /><kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdPreEndDate" runat="server" />
    结束日期 <input type="hidden" id="hdEndDate" runat="server" /><kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    原合同解除日期 <input type="hidden" id="hdPreviousUnfreezeDate" runat="server" /><kdweb:DatePicker id="dpPreviousUnfreezeDate" for="hdPreviousUnfreezeDate"></kdweb:DatePicker>
    <input type="hidden" id="hdCategoryID" runat="server" />
    经济补偿日期 <input type="hidden" id="hdExpiationDate" runat="server" /><kdweb:DatePicker id="dpExpiationDate" for="hdExpiationDate"></kdweb:DatePicker>
    <input type="hidden" id="hdContractInfoID" runat="server" />
    <input type="hidden" id="hdEnterDate" runat="server" />
    <input type="hidden" id="hdInDueDate" runat="server" />
    <input type="hidden" id="hdEmployeeID" runat="server" />
    <asp:TextBox id="txtEmployee" runat="server" />
    <% if (ChooseEmployee) { %><a href="#" onclick="F7Open('employee', false, 'f_setEmployee', '<%= RangesCode %>'); return false;">选择职员</a><% } %>
    <script type="text/javascript">
      // 未带 EmployeeID 新增时选择职员：F7 页（employee）交回所选职员，其 ID 放入 hdEmployeeID（确定时按它新增合同），姓名放入姓名框
      function f_setEmployee(ids, names) {
        document.getElementById("hdEmployeeID").value = ids[0];
        document.getElementById("txtEmployee").value = names[0]; document.getElementById("employeeName").value = names[0];
      }
    </script>
    <input type="text" id="employeeName" runat="server" />
    <input type="hidden" id="a_hdEmployeeID" runat="server" />
    <asp:TextBox id="a_txtEmployee" runat="server" />
    <input type="text" id="a_employeeName" runat="server" />
    <input type="hidden" id="hdUnitID" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <input type="text" id="unitName" runat="server" />
    <asp:TextBox id="txtEndEmploymentContractReason" runat="server" />
    <input type="hidden" id="hdEndEmploymentContractReason" runat="server" />
    <input type="hidden" id="hdContractID" runat="server" />
    <input type="hidden" id="hdcontractfile" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="txtContractInfoName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtCategoryName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txtEmployee" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtEmployeeCode" />
    <erp:KDDropDownList id="ddlIsEmploymentContract" runat="server" />
    <erp:KDDropDownList id="ddlIsJobCompetitionRestrict" runat="server" />
    <erp:KDDropDownList id="ddlEmploymentContractCategory" runat="server" />
    <erp:KDDropDownList id="ddlIsIndentureship" runat="server" />
    <erp:KDDropDownList id="ddlDoesGiveProfessionalTrain" runat="server" />
    <erp:KDDropDownList id="ddlHasUnfreezedOtherEmploymentConstract" runat="server" />
    <erp:KDDropDownList id="ddlIsExpiation" runat="server" />
    <erp:KDDropDownList id="ddlIsSureAcceptEndProvement" runat="server" />
    <input type="file" id="uploadFile" runat="server" />
    <asp:CheckBox id="delTemplate" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbsave', ''); return false;" />

    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDUpDown id="txtJobCompetitionRestrictTime" runat="server" />
    <erp:KDUpDown id="txtServicePeriodLength" runat="server" />
    <asp:TextBox id="txtJobCompetitionRestrictBreachOfFaithMoney" runat="server" />
    <asp:TextBox id="txtTrainCharge" runat="server" />
    <asp:TextBox id="txtTrainBreachOfFaithMoney" runat="server" />
    <asp:TextBox id="txtExpiationSum" runat="server" />
    <asp:CheckBox id="cbkOldSerialNo" runat="server" />
    <input type="hidden" id="hdOldContractSerialNo" runat="server" />
    <asp:Table id="tDynamicItems" runat="server" />
    <asp:Label id="lblSerialNo" runat="server" />
    <asp:Label id="lblIsEmploymentContract" runat="server" />
    <asp:Label id="lblIsJobCompetitionRestrict" runat="server" />
    <asp:Label id="lblCategory" runat="server" />
    <asp:Label id="lblEmploymentContractCategory" runat="server" />
    <asp:Label id="lblJobCompetitionRestrictTime" runat="server" />
    <asp:Label id="lblContractInfoName" runat="server" />
    <asp:Label id="lblIsIndentureship" runat="server" />
    <asp:Label id="lblJobCompetitionRestrictBreachOfFaithMoney" runat="server" />
    <asp:Label id="lblSignureDate" runat="server" />
    <asp:Label id="lblServicePeriodLength" runat="server" />
    <asp:Label id="lblDoesGiveProfessionalTrain" runat="server" />
    <asp:Label id="lblBeginDate" runat="server" />
    <asp:Label id="lblHasUnfreezeOtherEmploymentConstract" runat="server" />
    <asp:Label id="lblTrainCharge" runat="server" />
    <asp:Label id="lblEndDate" runat="server" />
    <asp:Label id="lblPreviousUnfreezeDate" runat="server" />
    <asp:Label id="lblTrainBreachOfFaithMoney" runat="server" />
    <asp:Label id="lblRemark" runat="server" />
    <asp:Label id="lblUploadFile" runat="server" />
    <asp:Label id="lblContinueReason" runat="server" />
    <asp:Label id="lblChangeReason" runat="server" />
    <asp:Label id="lblTerminateDate" runat="server" />
    <asp:Label id="lblIsExpiation" runat="server" />
    <asp:Label id="lblEndEmploymentCotractReason" runat="server" />
    <asp:Label id="lblExpiationSum" runat="server" />
    <asp:Label id="lblIsSureAcceptEndProvement" runat="server" />
    <asp:Label id="lblExpiationDate" runat="server" />
    <asp:Label id="lblEndReason" runat="server" />
  </form>
</body>
</html>
