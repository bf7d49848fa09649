<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanRedeploy" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanRedeploy</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 选择职员：F7 页（employee，本页的权限范围）交回所选职员，ID 以逗号相连放入表格（hdTabIndex 0：hdNormalEmpId）
    // 或成批编辑表（1：hdAdvancedEmpId），回发 lbSelect 列出。
    function f_setEmployees(ids) { document.getElementById("hdTabIndex").value = "0"; document.getElementById("hdNormalEmpId").value = ids.join(","); __doPostBack("lbSelect", ""); }
    function f_setSpreadEmployees(ids) { document.getElementById("hdTabIndex").value = "1"; document.getElementById("hdAdvancedEmpId").value = ids.join(","); __doPostBack("lbSelect", ""); }
    // 职位：F7 页（position）交回所选职位，放入 hdPositionId 与 txtPosition，回发 lbSetPosition 列出其单位、职务与职级。
    function f_setPosition(ids, names) { document.getElementById("hdPositionId").value = ids[0]; document.getElementById("txtPosition").value = names[0]; __doPostBack("lbSetPosition", ""); }
    // 异动类型：F7 页（表 Wf_biz_RedeployType，显示 name）交回所选类型，名称放入 txtselecttype，ID 放入 hdselecttype。
    function f_setSelectType(ids, names) { document.getElementById("hdselecttype").value = ids[0]; document.getElementById("txtselecttype").value = names[0]; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ECode" />
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="JobName" />
        <asp:BoundColumn DataField="JobLevelName" />
        <asp:BoundColumn DataField="PosPropertyName" />
        <asp:BoundColumn DataField="SpecialityName" />
      </Columns>
    </kd:KDGrid>
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees', '<%= RangesCode %>'); return false;">选择职员</a>
    <a href="#" onclick="F7Open('employee', true, 'f_setSpreadEmployees', '<%= RangesCode %>'); return false;">选择职员（成批编辑）</a>
    异动后的职位 <asp:TextBox id="txtPosition" runat="server" /> <a href="#" onclick="F7Open('position', false, 'f_setPosition', '<%= RangesCode %>'); return false;">选择</a>
    <asp:TextBox id="txtA_PositionProperty" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:TextBox id="txtNewCompensation" runat="server" />
    <asp:TextBox id="txtOldCompensation" runat="server" />
    <asp:TextBox id="txtSpeciality" runat="server" />
    <asp:TextBox id="txtReason" runat="server" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdNormalEmpId" runat="server" />
    <input type="hidden" id="hdAdvancedEmpId" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    申请日期 <input type="hidden" id="hdApplyDate" runat="server" /><kdweb:DatePicker id="dpApplyDate" for="hdApplyDate"></kdweb:DatePicker>
    生效日期 <input type="hidden" id="hdEffectDate" runat="server" /><kdweb:DatePicker id="dpEffectDate" for="hdEffectDate"></kdweb:DatePicker>
    进入部门日期 <input type="hidden" id="hdenterdepartmentDate" runat="server" /><kdweb:DatePicker id="dpenterdepartmentDate" for="hdenterdepartmentDate"></kdweb:DatePicker>
    <input type="hidden" id="hdoldentercompanyDate" runat="server" />
    <input type="hidden" id="hdoldenterdepartmentDate" runat="server" />
    进入公司日期 <input type="hidden" id="hdentercompanyDate" runat="server" /><kdweb:DatePicker id="dpentercompanyDate" for="hdentercompanyDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSpecialityId" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSetPosition" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:RangeValidator id="rvNewCompensation" runat="server" ControlToValidate="txtNewCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:RangeValidator id="rvOldCompensation" runat="server" ControlToValidate="txtOldCompensation" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    异动类型 <asp:TextBox id="txtselecttype" runat="server" /> <a href="#" onclick="window.open('../Public/F7Select.aspx?SelectType=Wf_biz_RedeployType&AllowMultiSelect=false&ShowLevel=3&CustomRootItemData=KD01&TableXml=&displayField=name&xmlPath=&Callback=f_setSelectType', 'F7Select', 'width=720,height=480,resizable=yes,scrollbars=yes'); return false;">选择</a>
    <input type="hidden" id="hdselecttype" runat="server" />
    任职务日期 <input type="hidden" id="hdInJobDate" runat="server" /><kdweb:DatePicker id="dpInJobDate" for="hdInJobDate"></kdweb:DatePicker>
    任职级日期 <input type="hidden" id="hdInJobLevelDate" runat="server" /><kdweb:DatePicker id="dpInJobLevelDate" for="hdInJobLevelDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEnterGroupDate" runat="server" />
    <asp:Label id="lblInfo" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdIsSalaryDate" runat="server" />
    薪资生效日期 <input type="hidden" id="hdSalaryDate" runat="server" /><kdweb:DatePicker id="dpSalaryDate" for="hdSalaryDate"></kdweb:DatePicker>
    <asp:Panel id="pnl_SalaryDate" runat="server" />
    <a href="javascript:window.open('SalaryModifyInRedeploy.aspx')">维护职员薪酬</a>

    <input type="hidden" id="hdTabIndex" runat="server" />
  </form>
</body>
</html>
