<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanReEngage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanReEngage</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 选择职员：F7 页（reengage：离退休或已返聘的职员，本页的权限范围）交回所选职员，以 'ID','ID' 放入 hdEmpId，回发 lbSelect 列出。
    function f_setEmployees(ids) { document.getElementById("hdEmpId").value = "'" + ids.join("','") + "'"; __doPostBack("lbSelect", ""); }
    // 职位：F7 页（position）交回所选职位，放入 hdPositionId 与 txtPosition，回发 lbSetPosition 列出其单位、职务与职级。
    function f_setPosition(ids, names) { document.getElementById("hdPositionId").value = ids[0]; document.getElementById("txtPosition").value = names[0]; __doPostBack("lbSetPosition", ""); }
    // 返聘类型：基础资料项目（hrbaseitem，类别 D534BB79-…，推断）的 F7 页交回所选项目，放入 hdTypeId（ID）与 txtType（名称）。
    function f_setType(ids, names) { document.getElementById("hdTypeId").value = ids[0]; document.getElementById("txtType").value = names[0]; }
    // 职员类型：F7 页（emptype，HM_EM_WorkType）交回所选类型，放入 hdEmpType（ID）与 txtEmpType（名称）。
    function f_setEmpType(ids, names) { document.getElementById("hdEmpType").value = ids[0]; document.getElementById("txtEmpType").value = names[0]; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="JobName" />
        <asp:BoundColumn DataField="JobLevelName" />
        <asp:BoundColumn DataField="SpecialityName" />
      </Columns>
    </kd:KDGrid>
    <a href="#" onclick="F7Open('reengage', true, 'f_setEmployees', '<%= RangesCode %>'); return false;">选择职员</a>
    返聘后的职位 <asp:TextBox id="txtPosition" runat="server" /> <a href="#" onclick="F7Open('position', false, 'f_setPosition', '<%= RangesCode %>'); return false;">选择</a>
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:TextBox id="txtNewCompensation" runat="server" />
    <asp:TextBox id="txtOldCompensation" runat="server" />
    <asp:TextBox id="txtSpeciality" runat="server" />
    <asp:TextBox id="txtReason" runat="server" />
    返聘类型 <asp:TextBox id="txtType" runat="server" /> <a href="#" onclick="F7Open('hrbaseitem', false, 'f_setType', '', 'D534BB79-E60D-467A-A293-D5CE141A4EBD'); return false;">选择</a>
    返聘后职员类型 <asp:TextBox id="txtEmpType" runat="server" /> <a href="#" onclick="F7Open('emptype', false, 'f_setEmpType'); return false;">选择</a>
    <asp:TextBox id="retireDate" runat="server" />
    <asp:CheckBox id="isContinue" runat="server" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdTypeId" runat="server" />
    申请日期 <input type="hidden" id="hdApplyDate" runat="server" /><kdweb:DatePicker id="dpApplyDate" for="hdApplyDate"></kdweb:DatePicker>
    薪资生效日期 <input type="hidden" id="hdPaDate" runat="server" /><kdweb:DatePicker id="dpPaDate" for="hdPaDate"></kdweb:DatePicker>
    开始日期 <input type="hidden" id="hdstartDate" runat="server" /><kdweb:DatePicker id="dpstartDate" for="hdstartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSpecialityId" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdEmpType" runat="server" />
    结束日期 <input type="hidden" id="hdendDate" runat="server" /><kdweb:DatePicker id="dpendDate" for="hdendDate"></kdweb:DatePicker>
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSetPosition" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:RangeValidator id="rvNewCompensation" runat="server" ControlToValidate="txtNewCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:RangeValidator id="rvOldCompensation" runat="server" ControlToValidate="txtOldCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:Literal id="ltMsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
