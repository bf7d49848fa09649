<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcInsWatch" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcInsWatch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSelTool" runat="server" />
    <asp:TextBox id="txtToolSel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <iframe name="frmCanvas" src="WfProcInsWatchCanvas.aspx?sProcInsId=<%= sProcInsId %>"></iframe>
    <div id="divActivities"></div>
    <script type="text/javascript">
      var x = new XMLHttpRequest();
      x.open("GET", "ClientGetData.aspx?source=lccb&ProcInsID=<%= sProcInsId %>", false);
      x.send();
      var ids = x.responseText == "0" ? [] : x.responseText.split(",");
      for (var i = 0; i < ids.length; i++)
        if (ids[i]) document.getElementById("divActivities").innerHTML += "<a href='WfActInsControl.aspx?itemId=" + ids[i] + "' target='_blank'>运行中的活动 " + (i + 1) + "</a> ";
    </script>
  </form>
</body>
</html>
