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
      // 所填各项交给打开本页的表（仍是原流程的实例），由它组成条件重新查询
      function f_query() {
        var q = ["processid=" + encodeURIComponent(new URLSearchParams(opener.location.search).get("processid") || "")],
          f = { Name: "KDTextBoxName", State: "KDDropDownListState", CreationTimeStart: "KDDatePickerCreationTimeStart", CreationTimeEnd: "KDDatePickerCreationTimeEnd" };
        for (var n in f) q.push(n + "=" + encodeURIComponent(document.getElementById(f[n]).value));
        opener.location.href = "../../WfTableActiveInstance.aspx?" + q.join("&");
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
