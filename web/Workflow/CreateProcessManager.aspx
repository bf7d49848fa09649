<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessManager" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessManager</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ManagerType" />
        <asp:BoundColumn DataField="Manager" />
        <asp:TemplateColumn><ItemTemplate><a href="#" onclick="f_manager('scglz', '<%# Eval("ManagerId") %>'); return false;">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdAllID" runat="server" />
    <script type="text/javascript">
      // 管理者由 ClientGetData 增加（zjglz）或删除（scglz）
      function f_manager(source, ids, type) {
        var x = new XMLHttpRequest();
        x.open("POST", "ClientGetData.aspx?source=" + source + "&type=" + (type || "") + "&processid=<%= Request["processid"] %>", false);
        x.send("<Managers>" + ids + "</Managers>");
        __doPostBack("lbRefresh", "");
      }
    </script>
  </form>
</body>
</html>
