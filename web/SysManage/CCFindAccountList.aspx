<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCFindAccountList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCFindAccountList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="takeUsers(); return false;" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkUser" /> <%# Eval("FAccount") %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FRemark" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lkbUpdate" runat="server" />
    <script type="text/javascript">
      // 选中的集团用户：姓名~!~用户名~!~备注，以 @!@ 分隔
      var dictReturn = {};
      function takeUsers() { var v = []; document.querySelectorAll('tr[account]').forEach(function (r) {
        if (r.querySelector('input[name=chkUser]').checked) v.push([r.getAttribute('username'), r.getAttribute('account'), r.getAttribute('remark')].join('~!~')); });
        document.getElementById('hdSelectedIds').value = v.join('@!@'); __doPostBack('lkbUpdate', ''); }
      <asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdSelectedIds" runat="server" />
  </form>
</body>
</html>
