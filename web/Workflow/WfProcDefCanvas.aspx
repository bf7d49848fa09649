<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefCanvas" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefCanvas</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Xml id="XmlWfProcDef" runat="server" />
    <iframe name="frmSvg" src="WfSVGCanvas.aspx?itemid=<%= sItemId %>"></iframe>
    <a href="WfProcProp.aspx?EditMode=<%= sAction %>&amp;processId=<%= sItemId %>" target="_blank">流程属性</a>
    <div id="divItems"></div>
    <script type="text/javascript">
      // 定义中的活动与连接弧（Xml 控件输出的 XPDL）
      var html = "", acts = document.getElementsByTagName("Activity"), trans = document.getElementsByTagName("Transition");
      for (var i = 0; i < acts.length; i++)
        html += "<a href='WfActProp.aspx?ProcessModelType=Wf&type=" + (acts[i].getAttribute("Type") || "") + "&itemid=" + acts[i].getAttribute("Id") + "' target='_blank'>" + (acts[i].getAttribute("Name") || acts[i].getAttribute("Id")) + "</a> ";
      for (var j = 0; j < trans.length; j++)
        html += "<a href='WfTransProp.aspx?itemid=" + trans[j].getAttribute("Id") + "' target='_blank'>" + (trans[j].getAttribute("Name") || trans[j].getAttribute("Id")) + "</a> ";
      document.getElementById("divItems").innerHTML = html;
    </script>
  </form>
</body>
</html>
