<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BASE.workflow.WfQueryFilterRole" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterRole</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelResource" runat="server" />
    <asp:Label id="LabelStatus" runat="server" />
    <asp:Label id="LabelActivityDef" runat="server" />
    <asp:Label id="LabelCreationDateTimeStart" runat="server" />
    <asp:Label id="LabelCreationDateTimeEnd" runat="server" />
    <asp:Label id="LabelFromDateTimeStart" runat="server" />
    <asp:Label id="LabelFromDateTimeEnd" runat="server" />
    <asp:Label id="LabelCompleteDateTimeStart" runat="server" />
    <asp:Label id="LabelCompleteDateTimeEnd" runat="server" />
    <asp:Label id="LabelProcessDef" runat="server" />
    <erp:KDTextBox id="KDTextBoxResource" runat="server" />
    <erp:KDTextBox id="KDTextBoxActivityDef" runat="server" />
    <erp:KDDropDownList id="KDDropDownListStatus" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationDateTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationDateTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerFromDateTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCompleteDateTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCompleteDateTimeEnd" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessDef" runat="server" />
    <erp:KDDatePicker id="KDDatePickerFromDateTimeEnd" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" OnClientClick="return f_query();" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所填各项交给打开本页的表，由它组成条件重新查询
      function f_query() {
        var q = [], f = { Resource: "KDTextBoxResource", ActivityDef: "KDTextBoxActivityDef", ProcessDef: "KDTextBoxProcessDef", Status: "KDDropDownListStatus" };
        for (var n in f) q.push(n + "=" + encodeURIComponent(document.getElementById(f[n]).value));
        opener.location.href = "../../WfTableRole.aspx?" + q.join("&");
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
