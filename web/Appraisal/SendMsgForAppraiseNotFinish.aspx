<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SendMsgForAppraiseNotFinish" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SendMsgForAppraiseNotFinish</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolution" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="ddlPeriod" runat="server" AutoPostBack="true" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="StatusName" />
        <asp:BoundColumn DataField="ActorName" />
        <asp:BoundColumn DataField="ActorPositionName" />
        <asp:BoundColumn DataField="ActorUnitName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbSend" runat="server" Text="发送消息" OnClientClick="return f_send('0');" />
    <a href="javascript:if (f_send('1')) __doPostBack('lbSend', '')">发送短信</a>
    <script type="text/javascript">
      // 所点的行（行带 itemid，及 PerformerUserId、ActorUserId），再点取消；发送前把它们交给 hdSelectedId（“被考核人|评价人”，逗号相隔），hdSendType 为 0 发消息、1 发短信
      document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
      function f_send(type) {
        var rows = document.querySelectorAll("tr.chosen[itemid]");
        document.getElementById("hdSelectedId").value = [].map.call(rows, function (r) { return r.getAttribute("PerformerUserId") + "|" + r.getAttribute("ActorUserId"); }).join(",");
        document.getElementById("hdSendType").value = type;
        return rows.length > 0;
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>

    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:CheckBox id="chkChecked" runat="server" Text="当前流程处理者" />
    <asp:CheckBox id="chkObjectSender" runat="server" Text="目标下达人" />
    <asp:CheckBox id="chkSendPerson" runat="server" Text="指定接收人" />
    <input type="hidden" id="hdRecipientId" runat="server" />
    <input type="hidden" id="hdSelectedId" runat="server" />
    <input type="hidden" id="hdSendType" runat="server" />
    <asp:TextBox id="txtRecipient" runat="server" />
    <a href="#" onclick="F7Open('employee', true, 'f_setRecipients', '<%= RangesCode %>'); return false;">选择接收人</a>
    <script type="text/javascript">
      // F7（职员，可多选）交回的接收人：ID 以逗号相隔（AppraiseNotFinishManager.AssignReceiverEmIds）放进 hdRecipientId，姓名显示在 txtRecipient；勾选“指定接收人”时发给他们
      function f_setRecipients(ids, names) { document.getElementById("hdRecipientId").value = ids.join(","); document.getElementById("txtRecipient").value = names.join(","); }
    </script>
    <input type="hidden" id="hdSelectedDataSource" runat="server" />
    <asp:Panel id="pnlVisible" runat="server" />
  </form>
</body>
</html>
