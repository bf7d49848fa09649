<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCWebSiteList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCWebSiteList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FURL" />
        <asp:BoundColumn DataField="FAccountName" />
        <asp:BoundColumn DataField="FRemark" />
        <asp:TemplateColumn><ItemTemplate>
          <a href="CCWebSiteEdit.aspx?mode=edit&amp;webID=<%# Eval("FID") %>" target="_blank">修改</a>
          <a href="#" onclick="document.getElementById('hdSiteID').value = '<%# Eval("FID") %>'; __doPostBack('lbDelete', ''); return false;">删除</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDelete" runat="server" />
    <input type="hidden" id="hdSiteID" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="CCWebSiteEdit.aspx?mode=new&amp;webID=" target="_blank">新增</a>
  </form>
</body>
</html>
