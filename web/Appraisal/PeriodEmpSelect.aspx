<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodEmpSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodEmpSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:CheckBox id="cbxIsShowDropUnitPeriod" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EName" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所点的考核对象行（行带 itemid 即职员 ID、name 即姓名），再点取消；确定以 ";" 连接交回打开本页的窗口
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); };
      function f_ok() {
        var ids = [], names = [], rows = document.querySelectorAll("tr.chosen");
        for (var i = 0; i < rows.length; i++) { ids.push(rows[i].getAttribute("itemid")); names.push(rows[i].getAttribute("name")); }
        opener.f_setEmployees(ids.join(";"), names.join(";"));
        close();
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
  </form>
</body>
</html>
