<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.NewEmployee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NewEmployee</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 职称的查找：PositionTitleSelect 交回所选职称（f_setTitle），放入该行的隐藏框（ID）与文本框（名称）
    var titleFields = null;
    function showSpecialityTree(hdId, txtId) { titleFields = [hdId, txtId]; window.open("PositionTitleSelect.aspx"); }
    function f_setTitle(id, name) { document.getElementById(titleFields[0]).value = id; document.getElementById(titleFields[1]).value = name; }
    // 职员类型：F7 页（emptype，HM_EM_WorkType）交回所选类型，其 ID 放入 hdtype（确定新建职员时的职员类型）与 hdEmpCategoryID
    // （所选职位的编制检查按它是否计入编制），名称放入 txtEmpType 与 txtEmpCategory（推断：二者同为职员类型）。
    function f_setEmpType(ids, names) {
      document.getElementById("hdtype").value = ids[0]; document.getElementById("hdEmpCategoryID").value = ids[0];
      document.getElementById("txtEmpType").value = names[0]; document.getElementById("txtEmpCategory").value = names[0];
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtIDName" runat="server" />
    <asp:TextBox id="txtPassportNum" runat="server" />
    <asp:TextBox id="txtAccount" runat="server" />
    <a href="AddUserAccount.aspx">选择已有帐号</a>

    <asp:TextBox id="txtPassword" runat="server" />
    <asp:TextBox id="txtPasswordConfirm" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    职员类型 <asp:TextBox id="txtEmpType" runat="server" /> <a href="#" onclick="F7Open('emptype', false, 'f_setEmpType'); return false;">选择</a>
    <asp:TextBox id="txtOrg" runat="server" />
    <asp:TextBox id="txtjob" runat="server" />
    <asp:TextBox id="txtMessage" runat="server" />
    <asp:TextBox id="TxtEmail" runat="server" />
    到岗日期 <input type="hidden" id="hdInPostDate" runat="server" /><kdweb:DatePicker id="dpInPostDate" for="hdInPostDate"></kdweb:DatePicker>
    入职日期 <input type="hidden" id="hdEnterDate" runat="server" /><kdweb:DatePicker id="dpEnterDate" for="hdEnterDate"></kdweb:DatePicker>
    进入集团日期 <input type="hidden" id="hdEnterGroupDate" runat="server" /><kdweb:DatePicker id="dpEnterGroupDate" for="hdEnterGroupDate"></kdweb:DatePicker>
    进入部门日期 <input type="hidden" id="hdEnterDeptDate" runat="server" /><kdweb:DatePicker id="dpEnterDeptDate" for="hdEnterDeptDate"></kdweb:DatePicker>
    薪资生效日期 <input type="hidden" id="hdPaDate" runat="server" /><kdweb:DatePicker id="dpPaDate" for="hdPaDate"></kdweb:DatePicker>
    <asp:Table id="DynamicItems" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <input type="hidden" id="hdEmpTypeID" runat="server" />
    <asp:TextBox id="txtEmpCategory" runat="server" />
    <input type="hidden" id="hdtype" runat="server" />
    <asp:CheckBox id="continueflag" runat="server" />
    <asp:CheckBox id="savePos" runat="server" />
    <asp:RadioButton id="rbIDName" runat="server" />
    <asp:RadioButton id="rbPassport" runat="server" />
    <input type="hidden" id="hd_emid" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdNewEmpIds" runat="server" />
    <input type="hidden" id="hdRepUserAccount" runat="server" />
    <input type="hidden" id="hd_isReInPos" runat="server" />
    <input type="hidden" id="hdRehireType" runat="server" />
    <input type="hidden" id="hdKingdeeVersionUserID" runat="server" />
    <input type="hidden" id="hdEmpCategoryID" runat="server" />
    <asp:TextBox id="txtK3Number" runat="server" />
    <asp:Label id="PositionInfo" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <script type="text/javascript">
      // 新建成功（hdNewEmpIds 带回新职员）：打开本页的职员列表列出新职员
      if (document.getElementById("hdNewEmpIds").value != "" && window.opener && window.opener.f_showNew) window.opener.f_showNew(document.getElementById("hdNewEmpIds").value);
    </script>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtPosition" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtEmpType" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtAccount" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtEmpCategory" />
    <asp:RequiredFieldValidator id="txtNameNotNull" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="txtCodeNotNull" runat="server" ControlToValidate="txtK3Number" />
    <asp:CompareValidator id="ComparevalidatorFirst" runat="server" ControlToValidate="txtPasswordConfirm" ControlToCompare="txtPassword" />
    <asp:CompareValidator id="ComparevalidatorSecond" runat="server" ControlToValidate="txtPassword" ControlToCompare="txtPasswordConfirm" />
    再入集团日期 <input type="hidden" id="hdReEnterGroupDate" runat="server" /><kdweb:DatePicker id="dpReEnterGroupDate" for="hdReEnterGroupDate"></kdweb:DatePicker>
    <asp:Label id="defaultNull" runat="server" />
    <input type="hidden" id="hdGenPWDMethod" runat="server" />
    <input type="hidden" id="hdHasRequiredEmail" runat="server" />
  </form>
</body>
</html>
