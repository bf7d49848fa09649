<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfActInsControl" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfActInsControl</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDToolBar id="KDToolBar" runat="server" />
    <asp:Label id="lblActName" runat="server" /><erp:KDTextBox id="txtActName" runat="server" />
    <asp:Label id="lblActType" runat="server" /><erp:KDTextBox id="txtActType" runat="server" />
    <asp:Label id="lblCurrentState" runat="server" /><erp:KDTextBox id="txtCurrentState" runat="server" />
    <asp:Label id="lblCreateTime" runat="server" /><erp:KDTextBox id="txtCreateTime" runat="server" />
    <asp:Label id="lblCompleteTime" runat="server" /><erp:KDTextBox id="txtCompleteTime" runat="server" />
    <asp:Label id="lblImplementationPerson" runat="server" />
    <asp:ListBox id="lbPerson" runat="server" onchange="document.getElementById('hdPersonSelectedIndex').value = this.selectedIndex" />
    <input type="hidden" id="hdPersonSelectedIndex" runat="server" />
    <asp:Label id="lblChangeParticipant" runat="server" />
    <input type="checkbox" id="ckbChangeParticipant" runat="server" />
    <asp:TextBox id="txtPart" runat="server" />
    <img src="../images/lookup.gif" alt="选择执行人" onclick="F7Open('employee', false, 'f_setParticipant');" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <asp:LinkButton id="lbtnPerson" runat="server" Text="重新指定执行人" OnClientClick="return f_reassign();" />
    <script type="text/javascript">
      // 员工 F7（单选）交回新的执行人：ID 放入 hdEmpId（lbtnPerson 把活动分派给他），姓名放入 txtPart（给原执行人的消息写出它）
      function f_setParticipant(ids, names) {
        document.getElementById("hdEmpId").value = ids[0];
        document.getElementById("txtPart").value = names[0];
        document.getElementById("ckbChangeParticipant").checked = true;
      }
      // 重新指定执行人：仅当本页允许（Reassign 为 1），且已选新的执行人
      function f_reassign() {
        if ("<%= Reassign %>" != "1") return false;
        if (document.getElementById("hdEmpId").value == "") { alert("<%= errNewParticipantEmpty %>"); return false; }
        return true;
      }
    </script>
    <script type="text/javascript">var retValue; <asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
