<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.TRManage.TrainActivityActorCopy" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityActorCopy</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtClassNames" runat="server" />
    <a href="#" onclick="F7Open('trainactivityclass', true, 'f_setClasses', '<%= RangesCode %>'); return false;">选择课程</a>
    <input type="hidden" id="hdClassIds" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdEmpIds" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:CheckBox id="cbCopyAll" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="pick" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 活动课程选择（F7 页 trainactivityclass，多选）交回的课程 ID 以逗号连入 hdClassIds、名称入 txtClassNames，由 lbRefresh 列出其参训人员
      function f_setClasses(ids, names) {
        if (!ids.length) return;
        document.getElementById("hdClassIds").value = ids.join(",");
        document.getElementById("txtClassNames").value = names.join(",");
        __doPostBack("lbRefresh", "");
      }
      // 确定前把勾选的参训人员（行的 itemid）以逗号连入 hdEmpIds（未选"全部复制"时追加这些人员）
      function f_collect() {
        var ids = [], b = document.querySelectorAll("input[name=pick]:checked");
        for (var i = 0; i < b.length; i++) ids.push(b[i].closest("tr").getAttribute("itemid"));
        document.getElementById("hdEmpIds").value = ids.join(",");
      }
    </script>
    <erp:KDErpButton id="btnOk" runat="server" OnClientClick="f_collect();" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
