<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessOwner" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessOwner</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="OwnerType" />
        <asp:BoundColumn DataField="Owner" />
        <asp:BoundColumn DataField="OwnerTypeNum" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn><ItemTemplate>
          <a href="WfProcessRangeView.aspx?ProcessID=<%# Request["processid"] %>&amp;OwnerID=<%# Eval("OwnerId") %>&amp;OwnerName=<%# Server.UrlEncode(Convert.ToString(Eval("Owner"))) %>&amp;OwnerType=<%# Eval("OwnerTypeNum") %>" target="_blank">范围</a>
          <a href="#" onclick="f_owner('scyyz', '<%# Eval("OwnerId") %>'); return false;">删除</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdAllID" runat="server" />
    <script type="text/javascript">
      // 拥有者由 ClientGetData 增加（zjyyz，type 为 position、job、orgunit 或职员）或删除（scyyz）；已是本业务其他流程拥有者的，由 ProcessOwnerDispose 处理
      function f_owner(source, ids, type) {
        var x = new XMLHttpRequest();
        x.open("POST", "ClientGetData.aspx?source=" + source + "&type=" + (type || "") + "&processid=<%= Request["processid"] %>&serviceid=<%= Request["serviceid"] %>&CanOwnMore=<%= Request["CanOwnMore"] %>", false);
        x.send("<Owners>" + ids + "</Owners>");
        if (source == "zjyyz" && x.responseText && x.responseText.indexOf("Error:") != 0) window.open("ProcessOwnerDispose.aspx");
        __doPostBack("lbRefresh", "");
      }
    </script>
  </form>
</body>
</html>
