<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityMsgSend" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityMsgSend</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdMsgId" runat="server" />
    <input type="hidden" id="hdSendType" runat="server" />
    <input type="hidden" id="hdRowXML" runat="server" />
    <input type="hidden" id="hdActionType" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript">
      // 保存或发送（hdActionType 为 save 或 send）：表格各行的 接收者类型|接收者|ReceiverID|Type 以 <root><row><c>…</c>…</row></root> 交给 hdRowXML，由 lbSave 提交
      function f_save(action) {
        var xml = "<root>", rows = document.querySelectorAll("#KDSpread1 tr");
        var esc = function (s) { return s.replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;"); };
        for (var i = 0; i < rows.length; i++) {
          var cells = rows[i].querySelectorAll("td[field]");
          if (cells.length < 4) continue;
          xml += "<row>";
          for (var c = 0; c < 4; c++) xml += "<c>" + esc(cells[c].textContent) + "</c>";
          xml += "</row>";
        }
        document.getElementById("hdRowXML").value = xml + "</root>";
        document.getElementById("hdActionType").value = action;
        __doPostBack("lbSave", "");
      }
    </script>
    <a href="javascript:f_save('save')">保存</a>
    <a href="javascript:f_save('send')">发送</a>
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
