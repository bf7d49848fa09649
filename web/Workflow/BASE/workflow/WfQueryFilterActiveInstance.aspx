<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BASE.workflow.WfQueryFilterActiveInstance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterActiveInstance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelState" runat="server" />
    <erp:KDDropDownList id="KDDropDownListState" runat="server" />
    <asp:Label id="LabelName" runat="server" />
    <erp:KDTextBox id="KDTextBoxName" runat="server" />
    <asp:Label id="LabelDescription" runat="server" />
    <erp:KDTextBox id="KDTextBoxDescription" runat="server" />
    <asp:Label id="LabelCreationTimeStart" runat="server" />
    <asp:Label id="LabelCreationTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeEnd" runat="server" />
    <asp:Label id="LabelCompletedDateTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCompletedDateTimeStart" runat="server" />
    <asp:Label id="LabelCompletedDateTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCompletedDateTimeEnd" runat="server" />
    <asp:Label id="LabelInitiator" runat="server" />
    <erp:KDTextBox id="KDTextBoxInitiator" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" OnClientClick="return f_query();" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所填条件组成 QueryFilterCondition，交给打开本页的表重新查询
      function f_query() {
        var c = [], v;
        v = document.getElementById("KDTextBoxName").value.replace(/'/g, "''"); if (v) c.push("a.FProcessInstName like N'%" + v + "%'");
        v = document.getElementById("KDDropDownListState").value.replace(/'/g, "''"); if (v) c.push("a.FState = '" + v + "'");
        v = document.getElementById("KDDatePickerCreationTimeStart").value.replace(/'/g, "''"); if (v) c.push("a.FCreationTime >= '" + v + "'");
        v = document.getElementById("KDDatePickerCreationTimeEnd").value.replace(/'/g, "''"); if (v) c.push("a.FCreationTime <= '" + v + "'");
        opener.location.href = "../../WfTableActiveInstance.aspx?QueryFilterCondition=" + encodeURIComponent(c.join(" and "));
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
