<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfQueryFilterProcessDef" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterProcessDef</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelProcessName" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessName" runat="server" />
    <asp:Label id="LabelProcessDesc" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessDesc" runat="server" />
    <asp:Label id="LabelCreationDateStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationDateStart" runat="server" />
    <asp:Label id="LabelCreationDateEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationDateEnd" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" OnClientClick="return f_query();" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所填各项交给打开本页的表，由它组成条件重新查询
      function f_query() {
        var q = [], f = { ProcessName: "KDTextBoxProcessName", ProcessDesc: "KDTextBoxProcessDesc", CreationDateStart: "KDDatePickerCreationDateStart", CreationDateEnd: "KDDatePickerCreationDateEnd" };
        for (var n in f) q.push(n + "=" + encodeURIComponent(document.getElementById(f[n]).value));
        opener.location.href = "WfTableProcessDef.aspx?" + q.join("&");
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
