<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.MultiApproveForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MultiApproveForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <div><%= Status %></div>
    <asp:RadioButtonList id="rbOpinion" runat="server">
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="-1" />
      <asp:ListItem Value="0" />
    </asp:RadioButtonList>
    <asp:TextBox id="taCause" runat="server" TextMode="MultiLine" />
    <input type="hidden" id="hdSourceID" runat="server" />
    <input type="hidden" id="hdAttachType" runat="server" />
    <erp:KDErpButton id="btnApprove" runat="server" OnClientClick="return f_submit();" />
    <erp:KDErpButton id="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <input type="hidden" id="hdBackActivityId" />
    <script type="text/javascript">
      function f_xml(s) { return String(s || "").replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;").replace(/"/g, "&quot;"); }
      function f_opinion() { var r = document.querySelector("input[name=rbOpinion]:checked"); return r ? r.value : ""; }
      // 打回（0）时先选要打回到的活动
      document.onchange = function (e) {
        if (e.target.name == "rbOpinion" && e.target.value == "0") window.open("../../Workflow/ChooseBackActivity.aspx?activityInstId=<%= ActivityInstId %>");
      };
      function f_setBackActivity(id) { document.getElementById("hdBackActivityId").value = id; }
      // 审批记录与待办由 MultiApproveUI/ClientGetData（submitassignment）保存、提交，答复 1 为成功
      function f_submit() {
        var opinion = f_opinion();
        if (!opinion) return false;
        var xml = "<Root><Approves><Approve Id=\"\" BillId=\"" + f_xml("<%= _billId %>") + "\" Name=\"" + f_xml(document.title) + "\" Opinion=\"" + opinion + "\">" +
          "<Url>" + f_xml("<%= _url %>") + "</Url><Cause>" + f_xml(document.getElementById("taCause").value) + "</Cause>" +
          "<ActivityDefId><%= ActivityDefId %></ActivityDefId><BackActivityId>" + (opinion == "0" ? document.getElementById("hdBackActivityId").value : "") + "</BackActivityId>" +
          "<NextActivityId></NextActivityId><ParticipantId></ParticipantId><AssignmentId><%= AssignmentID %></AssignmentId>" +
          "<ActivityInstId><%= ActivityInstId %></ActivityInstId><MessageId><%= _msgId %></MessageId><ProxyId><%= proxyID %></ProxyId></Approve></Approves></Root>";
        var x = new XMLHttpRequest();
        x.open("POST", "../../Workflow/MultiApproveUI/ClientGetData.aspx?source=submitassignment", false);
        x.send(xml);
        if (x.responseText == "1") close(); else alert(x.responseText);
        return false;
      }
    </script>
    <iframe name="bill" src="<%= _url %>"></iframe>
  </form>
</body>
</html>
