<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodAdd</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:TextBox id="txtFTitle" runat="server" />
    <asp:TextBox id="txtTaskTitleName" runat="server" />
    <asp:TextBox id="txtStartTime" runat="server" />
    <asp:CheckBox id="chkAllowScore" runat="server" />
    <input type="hidden" id="valid_from" runat="server" />
    周期开始 <kdweb:DatePicker id="dpvalid_from" for="valid_from"></kdweb:DatePicker>
    <input type="hidden" id="valid_to" runat="server" />
    周期截止 <kdweb:DatePicker id="dpvalid_to" for="valid_to"></kdweb:DatePicker>
    <input type="hidden" id="prePeriod_valid_to" runat="server" />
    <input type="hidden" id="gatherPeriodId" runat="server" />
    汇总期间 <input type="text" id="txtGatherPeriod" runat="server" readonly /> <a href="#" onclick="F7Open('gatherperiod', false, 'f_setGatherPeriod'); return false;">选择</a>
    <script type="text/javascript">
      // F7（汇总期间，单选）交回的期间：ID 放进 gatherPeriodId（周期所属的汇总期间；不选为不关联），名称显示在 txtGatherPeriod
      function f_setGatherPeriod(ids, names) { document.getElementById("gatherPeriodId").value = ids[0]; document.getElementById("txtGatherPeriod").value = names[0]; }
    </script>
    <input type="hidden" id="operate_from" runat="server" />
    评估开始 <kdweb:DatePicker id="dpoperate_from" for="operate_from"></kdweb:DatePicker>
    <input type="hidden" id="operate_to" runat="server" />
    评估截止 <kdweb:DatePicker id="dpoperate_to" for="operate_to"></kdweb:DatePicker>
    <input type="hidden" id="periodStartDate" runat="server" />
    定时启动日期 <kdweb:DatePicker id="dpperiodStartDate" for="periodStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdStartMode" runat="server" value="Manual" />
    <label><input type="radio" name="startMode" checked onclick="hdStartMode.value = 'Manual'" />手动启动</label>
    <label><input type="radio" name="startMode" onclick="hdStartMode.value = 'Scheduled'" />定时启动</label>
    <input type="hidden" id="hdFormMode" runat="server" value="0" /><%-- 评估表模式: 0 unless a scheme is chosen (推断) --%>
    <input type="hidden" id="hdFormSchemeID" runat="server" />
    <a href="ObjectiveFormSchemeTree.aspx" target="_blank">选择评估表方案</a>
    <script type="text/javascript">
      // 评估表方案选择页交回所选方案：评估表模式 1 用该方案
      function f_setFormScheme(id, name) { document.getElementById("hdFormSchemeID").value = id; document.getElementById("hdFormMode").value = "1"; }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
