<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetInfo" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtUnCitedParameterSchemaIDs" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SchemaName" />
        <asp:BoundColumn DataField="Org_Unit" />
        <asp:BoundColumn DataField="InPositionType" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkSchema" value="<%# Eval("SchemaID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbUnCiteSchema" runat="server" Text="取消引用" OnClientClick="var ids = f_checked(); if (ids == '') return false; document.getElementById('txtUnCitedParameterSchemaIDs').value = ids;" />
    <script type="text/javascript">
      // 勾选的参数方案（SchemaID）以逗号连接
      function f_checked() { var ids = [], boxes = document.getElementsByName("chkSchema"); for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value); return ids.join(","); }
    </script>
    <a href="HrTargetAddSchema.aspx?Category_ID=<%= Category_ID %>" target="_blank">增加方案</a>
  </form>
</body>
</html>
