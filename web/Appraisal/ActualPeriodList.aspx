<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualPeriodList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualPeriodList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkPeriod" value="<%# Eval("ID") %>" /> <a href="ActualPeriodEdit.aspx?mode=edit&amp;id=<%# Eval("ID") %>&amp;examType=<%= ViewState["ExamType"] %>" target="_blank"><%# Eval("Name") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval("ValidFrom", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval("ValidTo", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDrop" runat="server" Text="删除" OnClientClick="return f_drop();" />
    <script type="text/javascript">
      // 删除：勾选的期间 ID 以逗号分隔放入 hdSelectedIds；未勾选时提示（推断）。删除后仍有业务数据的期间名称由 hdErrorMsg 带回。
      function f_drop() {
        var ids = [].map.call(document.querySelectorAll('input[name=chkPeriod]:checked'), function (c) { return c.value; });
        if (!ids.length) { alert('请选择要删除的业务统计期间！'); return false; }
        document.getElementById('hdSelectedIds').value = ids.join(',');
        return true;
      }
      function f_showError() { alert('以下期间已有业务数据，不能删除：' + document.getElementById('hdErrorMsg').value); }
    </script>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="ActualPeriodEdit.aspx?mode=add&amp;examType=<%= ViewState["ExamType"] %>" target="_blank">新增</a>
  </form>
</body>
</html>
