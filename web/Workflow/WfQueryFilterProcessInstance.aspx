<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfQueryFilterProcessInstance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterProcessInstance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelActivityDefName" runat="server" />
    <asp:Label id="LabelActivityState" runat="server" />
    <asp:Label id="LabelProcessDefName" runat="server" />
    <asp:Label id="LabelProcessInitiator" runat="server" />
    <erp:KDTextBox id="KDTextBoxActivityDefName" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessDefName" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessInitiator" runat="server" />
    <erp:KDDropDownList id="KDDropDownListActivityState" runat="server" />
    <asp:Label id="LabelCreationTimeStart" runat="server" />
    <asp:Label id="LabelCreationTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeEnd" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" OnClientClick="return f_query();" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeStart" runat="server" />
    <script type="text/javascript">
      // 所填条件组成 QueryFilterCondition，交给打开本页的表重新查询
      function f_query() {
        var c = [], v;
        v = document.getElementById("KDTextBoxActivityDefName").value.replace(/'/g, "''"); if (v) c.push("FName like N'%" + v + "%'");
        v = document.getElementById("KDTextBoxProcessDefName").value.replace(/'/g, "''"); if (v) c.push("FProcessDefName like N'%" + v + "%'");
        v = document.getElementById("KDTextBoxProcessInitiator").value.replace(/'/g, "''"); if (v) c.push("FInitiatorName like N'%" + v + "%'");
        v = document.getElementById("KDDropDownListActivityState").value.replace(/'/g, "''"); if (v) c.push("FState = '" + v + "'");
        v = document.getElementById("KDDatePickerCreationTimeStart").value.replace(/'/g, "''"); if (v) c.push("FCreationTime >= '" + v + "'");
        v = document.getElementById("KDDatePickerCreationTimeEnd").value.replace(/'/g, "''"); if (v) c.push("FCreationTime <= '" + v + "'");
        opener.location.href = "WfTableProcessInstance.aspx?QueryFilterCondition=" + encodeURIComponent(c.join(" and "));
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
