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
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:CheckBox id="cbxParamSchemaList" runat="server" />
    <asp:CheckBox id="cbxIsSend" runat="server" />
    <asp:LinkButton id="lbGrantedInfo" runat="server" />
    <input type="hidden" id="txtGrantedInfo" runat="server" />
  </form>
</body>
</html>
