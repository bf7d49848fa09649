<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCAccountList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCAccountList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FAccount" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FRemark" />
        <asp:TemplateColumn><ItemTemplate>
          <a href="CCAccountRight.aspx?accid=<%# Eval("FID") %>" target="_blank">授权</a>
          <a href="#" onclick="document.getElementById('hdAccountID').value = '<%# Eval("FID") %>'; __doPostBack('lbDelete', ''); return false;">删除</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDelete" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdAccountID" runat="server" />
    <a href="CCFindAccountList.aspx" target="_blank">获取集团用户</a>
  </form>
</body>
</html>
