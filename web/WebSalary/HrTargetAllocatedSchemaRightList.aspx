<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetAllocatedSchemaRightList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAllocatedSchemaRightList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SchemaName" />
        <asp:BoundColumn DataField="Org_Unit" />
        <asp:BoundColumn DataField="InPositionType" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkSchema" value="<%# Eval("SchemaID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="txtAddedParameterSchemaIDs" runat="server" />
    <input type="hidden" id="blnAddedParameterFlag" runat="server" />
    <asp:LinkButton id="lbCiteSchema" runat="server" Text="引用" OnClientClick="var ids = f_checked(); if (ids == '') return false; document.getElementById('txtAddedParameterSchemaIDs').value = ids;" />
    <script type="text/javascript">
      // 勾选的参数方案（SchemaID）以逗号连接，由本页的"引用"或外框的"保存"引用到指标类别
      function f_checked() { var ids = [], boxes = document.getElementsByName("chkSchema"); for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value); return ids.join(","); }
      function f_cite() { var ids = f_checked(); if (ids == "") return; document.getElementById("txtAddedParameterSchemaIDs").value = ids; __doPostBack("lbCiteSchema", ""); }
    </script>
  </form>
</body>
</html>
