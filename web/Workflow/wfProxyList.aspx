<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WfProxyList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProxyList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ScriptManager id="scriptManager" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" OnGetDataSource="dgItemList_GetDataSource">
      <Columns>
        <asp:BoundColumn DataField="FStatusName" />
        <asp:BoundColumn DataField="FAgentCode" />
        <asp:BoundColumn DataField="FAgent" />
        <asp:BoundColumn DataField="FAgentPositionFullName" />
        <asp:BoundColumn DataField="FPrincipalCode" />
        <asp:BoundColumn DataField="FPrincipal" />
        <asp:BoundColumn DataField="FPrincipalPositionFullName" />
        <asp:BoundColumn DataField="FStartDate" />
        <asp:BoundColumn DataField="FEndDate" />
        <asp:BoundColumn DataField="FCreateDate" />
        <asp:BoundColumn DataField="FAccount" />
        <asp:BoundColumn DataField="FNote" />
        <asp:TemplateColumn><ItemTemplate>
          <a href="WfProxyEdit.aspx?Id=<%# Eval("FID") %>" target="_blank">修改</a>
          <a href="WfProxyEdit.aspx?operate=copy&amp;Id=<%# Eval("FID") %>" target="_blank">复制</a>
          <a href="wfProxyList.aspx?action=updatestatus&amp;status=Enabled&amp;id=<%# Eval("FID") %>" onclick="return f_check('CheckChangeToEnable', '<%# Eval("FID") %>');">启用</a>
          <a href="wfProxyList.aspx?action=updatestatus&amp;status=Disabled&amp;id=<%# Eval("FID") %>" onclick="return f_check('CheckChangeToDisable', '<%# Eval("FID") %>');">停用</a>
          <a href="wfProxyList.aspx?action=delete&amp;id=<%# Eval("FID") %>" onclick="return f_check('CheckDelete', '<%# Eval("FID") %>');">删除</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdSelect" runat="server" />
    <input type="hidden" id="hdWhere" runat="server" />
    <input type="hidden" id="hdWhereAdvance" runat="server" />
    <input type="hidden" id="hdSort" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <asp:Button id="lbQuery" runat="server" OnClick="lbQuery_Click" />
    <a href="WfProxyEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('WfProxyCondition.aspx'); return false;">过滤</a>
    <script type="text/javascript">
      // 过滤页（WfProxyCondition）交回的高级条件放入 hdWhereAdvance，再查询
      function f_filter(advance) {
        document.getElementById("hdWhereAdvance").value = advance;
        document.getElementById("lbQuery").click();
      }
      // 启用、停用、删除前由本页的检查方法（WebMethod）判断所选代理能否如此处理，不能的显示其原因
      function f_check(method, id) {
        var x = new XMLHttpRequest();
        x.open("POST", "wfProxyList.aspx/" + method, false);
        x.setRequestHeader("Content-Type", "application/json; charset=utf-8");
        x.send(JSON.stringify({ strIDs: id + "," }));
        var result = JSON.parse(JSON.parse(x.responseText).d)[0];
        if (!result.result) alert(result.message);
        return result.result;
      }
    </script>
  </form>
</body>
</html>
