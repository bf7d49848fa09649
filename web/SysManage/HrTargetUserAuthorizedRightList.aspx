<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetUserAuthorizedRightList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetUserAuthorizedRightList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="cbxParamSchemaList" runat="server" Checked='<%# Eval("GrantedStatus") %>' Text='<%# Eval("SchemaName") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="cbxIsSend" runat="server" Checked='<%# Eval("IsSendMail") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:CheckBox id="cbxParamSchemaList" runat="server" />
    <asp:CheckBox id="cbxIsSend" runat="server" />
    <asp:LinkButton id="lbGrantedInfo" runat="server" />
    <input type="hidden" id="txtGrantedInfo" runat="server" />
    <script>function grant() { var v = []; document.querySelectorAll('tr[itemid]').forEach(function (r) { var c = r.querySelectorAll('input[type=checkbox]');
      v.push(r.getAttribute('itemid') + '|' + (c[0].checked ? 1 : 0) + '|' + (c[1].checked ? 1 : 0)); });
      document.getElementById('txtGrantedInfo').value = v.join(','); __doPostBack('lbGrantedInfo', ''); }</script>
    <a href="#" onclick="grant()">授权</a>
  </form>
</body>
</html>
