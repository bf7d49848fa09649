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
      // 所填各项交给打开本页的表，由它组成条件重新查询
      function f_query() {
        var q = [], f = { ActivityDefName: "KDTextBoxActivityDefName", ProcessDefName: "KDTextBoxProcessDefName", ProcessInitiator: "KDTextBoxProcessInitiator",
          ActivityState: "KDDropDownListActivityState", CreationTimeStart: "KDDatePickerCreationTimeStart", CreationTimeEnd: "KDDatePickerCreationTimeEnd" };
        for (var n in f) q.push(n + "=" + encodeURIComponent(document.getElementById(f[n]).value));
        opener.location.href = "WfTableProcessInstance.aspx?" + q.join("&");
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
