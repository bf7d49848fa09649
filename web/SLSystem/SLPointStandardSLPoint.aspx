<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLPointStandardSLPoint" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLPointStandardSLPoint</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="DoSearch" runat="server" />
    <asp:TextBox id="txtOrderBy" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FType" />
        <asp:BoundColumn DataField="FRemark" />
        <asp:BoundColumn DataField="FSequence" />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }</script>
    薪点项目 <input id="spitem" />
    <a href="#" onclick="alert(post('GetDataForClient.aspx?source=addSLPoint', '&lt;Root&gt;<%= FStandardSItemID %>~' + spitem.value + '&lt;/Root&gt;')); location.reload()">增加薪点项目</a>
    <a href="#" onclick="alert(post('GetDataForClient.aspx?source=deleteSPItemID', '&lt;Root&gt;<%= FStandardSItemID %>~' + itemid + '&lt;/Root&gt;')); location.reload()">删除薪点项目</a>
    <a href="SLPointStandard.aspx?fStandardSItemID=<%= FStandardSItemID %>&amp;FState=<%= FState %>">薪酬标准</a>
  </form>
</body>
</html>
