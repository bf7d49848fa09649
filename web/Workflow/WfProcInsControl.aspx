<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcInsControl" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcInsControl</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblProcName" runat="server" />
    <asp:Label id="lblCurrentState" runat="server" />
    <asp:Label id="lblCreatetime" runat="server" />
    <asp:Label id="lblCompleteTime" runat="server" />
    <erp:KDTextBox id="txtProcName" runat="server" />
    <erp:KDTextBox id="txtCreateTime" runat="server" />
    <erp:KDTextBox id="txtCompleteTime" runat="server" />
    <erp:KDTextBox id="txtCurrentState" runat="server" />
    <asp:Label id="lblInitiatorName" runat="server" />
    <erp:KDTextBox id="txtInitiatorName" runat="server" />
    <erp:KDToolBar id="KDToolBar" runat="server" />
    <a href="#" onclick="f_change('terminated'); return false;">终止</a>
    <a href="#" onclick="f_change('suspended'); return false;">挂起</a>
    <a href="#" onclick="f_change('resume'); return false;">恢复</a>
    <iframe name="frmState" src="WfInstanceStateChange.aspx" style="display:none"></iframe>
    <script type="text/javascript">
      function f_change(action) {
        var d = frames["frmState"].document;
        d.getElementById("txtInstanceType").value = "Process"; d.getElementById("txtAction").value = action;
        d.getElementById("txtInstanceId").value = "<%= Request["itemId"] %>";
        d.forms[0].submit();
      }
    </script>
  </form>
</body>
</html>
