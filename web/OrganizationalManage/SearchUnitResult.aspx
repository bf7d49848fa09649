<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SearchUnitResult" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SearchUnitResult</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><a href="#" onclick="gotopage('<%# Eval("ID") %>'); return false;">转到</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">// IE's navigate(url), which gotopage calls on the frameset
      if (!parent.navigate) parent.navigate = function (url) { parent.location.href = url; };</script>
    <script type="text/javascript">function gotopage(selectedid) { <asp:Literal id="ltgotopage" runat="server" /> }</script>
  </form>
</body>
</html>
