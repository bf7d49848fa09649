<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessWizard_Step5" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessWizard_Step5</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="variableRepeater" runat="server">
      <ItemTemplate><div><%# Eval("Name") %></div></ItemTemplate>
    </asp:Repeater>
    <div id="divSteps"></div>
    <erp:KDErpButton id="btnPre" runat="server" OnClientClick="f_pre(); return false;" />
    <erp:KDErpButton id="btnNext" runat="server" OnClientClick="return f_next();" />
    <erp:KDErpButton id="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 每一级审批的处理人：与流程发起人（或上一级处理人）的关系，选自关系列表
      var counter = <%= counter %>, current = 0;
      function f_pre() { location.href = "CreateProcessWizard_Step3.aspx?examtype=<%= Request["examtype"] %>"; }
      var html = "";
      for (var i = 1; i <= counter; i++)
        html += "<div>" + i + " <input type='text' id='name" + i + "' /> <input type='hidden' id='relation" + i + "' /><span id='relationText" + i + "'></span> " +
          "<a href='#' onclick=\"current = " + i + "; window.open('RelationList.aspx?examtype=<%= Request["examtype"] %>'); return false;\">选择</a>" +
          (i > 1 ? " <input type='checkbox' id='ref" + i + "' />相对上一级" : "") + "</div>";
      document.getElementById("divSteps").innerHTML = html;
      function f_setRelation(id, text) {
        document.getElementById("relation" + current).value = id;
        document.getElementById("relationText" + current).innerText = text;
        if (!document.getElementById("name" + current).value) document.getElementById("name" + current).value = text;
      }
      // 各级的处理人记入向导数据（ClientGetData 的 sessionAddValue），然后到完成一步
      function f_next() {
        var values = [];
        for (var i = 1; i <= counter; i++) {
          var relation = document.getElementById("relation" + i).value, name = document.getElementById("name" + i).value;
          if (!relation || !name) { alert(i); return false; }
          var ref = i > 1 && document.getElementById("ref" + i).checked ? String(i - 2) : "-1";
          values.push("activity" + i + "_handler=" + name, "activity" + i + "_handlerId=" + relation, "activity" + i + "_handlerType=5",
            "activity" + i + "_Ref=" + ref, "activity" + i + "_node=" + name);
        }
        var x = new XMLHttpRequest();
        x.open("POST", "ClientGetData.aspx?source=sessionAddValue", false);
        x.send("<Values>" + values.join("|").replace(/&/g, "&amp;").replace(/</g, "&lt;") + "</Values>");
        location.href = "CreateProcessWizard_Step4.aspx?examtype=<%= Request["examtype"] %>";
        return false;
      }
    </script>
  </form>
</body>
</html>
