<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ProcessOverMessageCopy" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessOverMessageCopy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="name" />
        <asp:BoundColumn DataField="type" />
        <asp:BoundColumn DataField="condition" />
        <asp:BoundColumn DataField="viewcontrol" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkReceiver" value="<%# Eval("id") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="inp_ProcessID" runat="server" />
    <input type="hidden" id="obj_name" runat="server" />
    <input type="hidden" id="ids" runat="server" />
    <input type="hidden" id="obj_receiverID" runat="server" />
    <input type="hidden" id="obj_receiverType" runat="server" />
    <input type="hidden" id="obj_condition" runat="server" />
    <asp:LinkButton id="pb_button" runat="server" />
    <asp:LinkButton id="Btn_delete" runat="server" />
    <a href="AddProcessOverReceiver.aspx?ProcessID=<%= Request["ProcessId"] %>" target="_blank">新增</a>
    <a href="#" onclick="f_drop(); return false;">删除</a>
    <script type="text/javascript">
      function f_drop() {
        var ids = [], boxes = document.getElementsByName("chkReceiver");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        if (!ids.length) return;
        document.getElementById("ids").value = ids.join(",");
        window.open("ProcessOverMessageCopyDrop.aspx?selectedIds=" + ids.join(","));
      }
    </script>
  </form>
</body>
</html>
