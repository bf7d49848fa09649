<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectSolutionCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectSolutionCreate</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCompanyName" runat="server" />
    <input type="hidden" id="company_id" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点 "名称~ID~代码~类别"：所属组织单元的名称与 ID
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("company_id").value = n[1]; document.getElementById("txtCompanyName").value = n[0]; }
    </script>
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="rfvCompany" runat="server" ControlToValidate="txtCompanyName" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lblUnitTitle" runat="server" />
    <asp:Panel id="pnlPeriod" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <input type="hidden" id="hdPeriodStartDate" runat="server" />
    <kdweb:DatePicker id="dpPeriodStartDate" for="hdPeriodStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdPeriodEndDate" runat="server" />
    <kdweb:DatePicker id="dpPeriodEndDate" for="hdPeriodEndDate"></kdweb:DatePicker>
    <iframe id="frmGatherPeriods" name="frmGatherPeriods" src="../Workflow/ChooseGatherPeriods.aspx"></iframe>
    <script type="text/javascript">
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
    <input type="hidden" id="hdPeriodId" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" Text="确定" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" Text="取消" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
