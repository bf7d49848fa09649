<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SearchNotSendDown" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SearchNotSendDown</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolution" runat="server" />
    <asp:DropDownList id="ddlPeriod" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbSend" runat="server" Text="发送消息" OnClientClick="return f_send('0');" />
    <a href="javascript:f_send('1'); __doPostBack('lbSend', '')">发送短信</a>
    <script type="text/javascript">
      // 所点的行（行带 itemid，即职员 ID），再点取消；发送前把它们交给 hdSelectedId（逗号相隔；有所点的行时只发给它们，hdSelectedDataSource 为 1），hdSendType 为 0 发消息、1 发短信
      document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
      function f_send(type) {
        var rows = document.querySelectorAll("tr.chosen[itemid]");
        document.getElementById("hdSelectedId").value = [].map.call(rows, function (r) { return r.getAttribute("itemid"); }).join(",");
        document.getElementById("hdSendType").value = type;
        document.getElementById("hdSelectedDataSource").value = rows.length ? "1" : ""; return true;
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>

    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:CheckBox id="chkChecked" runat="server" Text="考核对象本人" />
    <asp:CheckBox id="chkObjectSender" runat="server" Text="目标下达人" />
    <asp:CheckBox id="chkSendPerson" runat="server" Text="指定接收人" />
    <input type="hidden" id="hdRecipientId" runat="server" />
    <input type="hidden" id="hdSelectedId" runat="server" />
    <input type="hidden" id="hdSendType" runat="server" />
    <input type="hidden" id="hdSelectedDataSource" runat="server" />
    <asp:TextBox id="txtRecipient" runat="server" />
    <a href="#" onclick="F7Open('employee', true, 'f_setRecipients', '<%= RangesCode %>'); return false;">选择接收人</a>
    <script type="text/javascript">
      // F7（职员，可多选）交回的接收人：ID 以分号相隔（GenerateSendList 以 ; 拆分）放进 hdRecipientId，姓名显示在 txtRecipient；勾选“指定接收人”时发给他们
      function f_setRecipients(ids, names) { document.getElementById("hdRecipientId").value = ids.join(";"); document.getElementById("txtRecipient").value = names.join(","); }
    </script>
    <asp:Panel id="pnlVisible" runat="server" />
    <asp:Label id="lblStarNote" runat="server" />
  </form>
</body>
</html>
