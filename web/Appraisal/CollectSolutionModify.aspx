<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectSolutionModify" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectSolutionModify</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtStatus" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" />
    <input type="hidden" id="hdSelectedEmIds" runat="server" />
    <input type="hidden" id="tabIndex" runat="server" />
    <input type="hidden" id="hdIsEdit" runat="server" />
    <input type="hidden" id="hdCollectStatus" runat="server" />
    <input type="hidden" id="hdFormulaId" runat="server" />
    <input type="hidden" id="hdCollectFormulaId" runat="server" />
    <kd:KDGrid id="dgActorList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkActor" value="<%# Eval("EmployeeId") %>" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgUnitActorList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkActor" value="<%# Eval("EmployeeId") %>" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgItemFormula" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="radio" name="rdCollectFormula" value="<%# Eval("ID") %>" onclick="document.getElementById('hdCollectFormulaId').value = this.value;" /> <a href="../FormulaManage/FormulaEditFrame.aspx?type=1&amp;id=<%# Eval("FormulaID") %>&amp;collectsolutionid=<%= CollectSolutionID %>" target="_blank">汇总公式</a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FItemName" />
        <asp:BoundColumn DataField="FormulaName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <asp:LinkButton id="lbInsertFormula" runat="server" />
    <asp:LinkButton id="lbDeleteFormula" runat="server" Text="删除公式" OnClientClick="return document.getElementById('hdCollectFormulaId').value != '';" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <asp:LinkButton id="lbDropEmployee" runat="server" Text="删除汇总对象" OnClientClick="document.getElementById('hdSelectedEmIds').value = [].map.call(document.querySelectorAll('input[name=chkActor]:checked'), function (c) { return c.value; }).join(',');" />
    <asp:LinkButton id="lbAddUnit" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtPeriod" runat="server" />
    <input type="hidden" id="hdPeriodEndDate" runat="server" />
    <input type="hidden" id="hdPeriodStartDate" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <kdweb:DatePicker id="dpPeriodStartDate" for="hdPeriodStartDate"></kdweb:DatePicker>
    <kdweb:DatePicker id="dpPeriodEndDate" for="hdPeriodEndDate"></kdweb:DatePicker>
    <a href="../FormulaManage/FormulaList.aspx?type=1" target="_blank">选用汇总公式</a>
    <a href="EmployeeUnitSelect.aspx?examType=<%= IsEmpExamType ? "0" : "1" %>" target="_blank">增加汇总对象</a>
    <iframe id="frmGatherPeriods" name="frmGatherPeriods" src="../Workflow/ChooseGatherPeriods.aspx"></iframe>
    <script type="text/javascript">
      // 公式列表交回所选公式：所点的项目行（hdCollectFormulaId）用它（lbInsertFormula 读 hdFormulaId）
      function setFormula(id, name) { if (!id || document.getElementById('hdCollectFormulaId').value == '') return; document.getElementById('hdFormulaId').value = id; setTimeout(function () { __doPostBack('lbInsertFormula', ''); }, 0); }
      // 汇总对象的选择页交回所选的员工（或组织单元）ID（";" 连接）：逗号分隔放入 hdSelectedEmIds（lbAddEmployee）或 hdSelectedUnitIds（lbAddUnit）
      function f_setEmployees(ids, names) {
        var emp = <%= IsEmpExamType ? "true" : "false" %>;
        document.getElementById(emp ? 'hdSelectedEmIds' : 'hdSelectedUnitIds').value = ids.split(';').join(',');
        setTimeout(function () { __doPostBack(emp ? 'lbAddEmployee' : 'lbAddUnit', ''); }, 0);
      }
      // 汇总期间：在框中的汇总周期列表点一行（itemid、name、startdate、enddate），填入 hdPeriodId、txtPeriod 和两个日期
      function f_watchPeriods(frame) {
        var iso = function (s) { var m = /(\d{4})\D(\d{1,2})\D(\d{1,2})/.exec(s || ''); return m ? m[1] + '-' + ('0' + m[2]).slice(-2) + '-' + ('0' + m[3]).slice(-2) : ''; };
        var set = function (id, v) { document.getElementById(id).value = v; };
        var doc = frame.contentWindow.document;
        if (doc.__watched) return;
        doc.__watched = true;
        doc.addEventListener('click', function (e) {
          var r = e.target.closest('tr[itemid]');
          if (!r) return;
          set('hdPeriodId', r.getAttribute('itemid')); set('txtPeriod', r.getAttribute('name'));
          set('hdPeriodStartDate', iso(r.getAttribute('startdate'))); set('dpPeriodStartDate', iso(r.getAttribute('startdate')));
          set('hdPeriodEndDate', iso(r.getAttribute('enddate'))); set('dpPeriodEndDate', iso(r.getAttribute('enddate')));
        });
      }
      var frm = document.getElementById('frmGatherPeriods');
      frm.addEventListener('load', function () { f_watchPeriods(frm); });
      if (frm.contentDocument && frm.contentDocument.readyState == 'complete') f_watchPeriods(frm);
    </script>
  </form>
</body>
</html>
