<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TRManage.QuestionnaireFeedback" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireFeedback</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbNoSubmit" runat="server" />
    <asp:Label id="lbSubmit" runat="server" />
    <asp:Label id="lbCancel" runat="server" />
    <asp:Label id="lbTotal" runat="server" />
    <asp:LinkButton id="lbEnd" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="pick" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 取消资格前把勾选行的调查记录（行的 itemid）与评价者（ItemEmpID）以逗号连入 hdQnLogID、hdEmpID
      function f_collect() {
        var logs = [], emps = [], b = document.querySelectorAll("input[name=pick]:checked");
        for (var i = 0; i < b.length; i++) { var r = b[i].closest("tr"); logs.push(r.getAttribute("itemid")); emps.push(r.getAttribute("ItemEmpID")); }
        document.getElementById("hdQnLogID").value = logs.join(",");
        document.getElementById("hdEmpID").value = emps.join(",");
        return logs.length > 0;
      }
    </script>
    <erp:KDErpButton id="btnOk" runat="server" OnClientClick="return f_collect();" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="hdQnLogID" runat="server" />
    <input type="hidden" id="hdEmpID" runat="server" />
  </form>
</body>
</html>
