<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.DataRightSchemeUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DataRightSchemeUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><a href="#" onclick="f_delete('<%# Eval("ID") %>'); return false;">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="message" runat="server" />
    <input type="hidden" id="hdSchemaID" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript">
      // 方案的拥有者由 SaveDataRightScheme（DeleteUser）删除
      function f_delete(id) {
        var x = new XMLHttpRequest();
        x.open("POST", "SaveDataRightScheme.aspx?source=DeleteUser", false);
        x.send("<Users><IDs>" + id + "</IDs></Users>");
        alert(x.responseText);
        location.reload();
      }
    </script>
  </form>
</body>
</html>
