<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ServiceVariantManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ServiceVariantManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetVariantType(Eval("DataType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="IsAllowChange" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkVariant" value="<%# Eval("ID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="service_ID" runat="server" />
    <input type="hidden" id="variantID" runat="server" />
    <input type="hidden" id="allowDelete" runat="server" />
    <input type="hidden" id="hdSelectedVariantIDs" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="#" onclick="window.open('CreateServiceVariant.aspx?serviceId=<%= Request["ServiceId"] %>'); return false;">新建</a>
    <a href="#" onclick="f_delete(); return false;">删除</a>
    <script type="text/javascript">
      function f_delete() {
        var ids = [], boxes = document.getElementsByName("chkVariant");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById("hdSelectedVariantIDs").value = ids.join(",");
        __doPostBack("lbDelete", "");
      }
    </script>
  </form>
</body>
</html>
