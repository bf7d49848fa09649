<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyExamList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyExamList</title>
  <script type="text/javascript">
    // A project's name links to ShowUrl(its address): the test opens there; a project with no address opens nothing.
    function ShowUrl(url) { if (url) window.open(url); }
  </script>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 项目的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    function f_delete() { document.getElementById("hdDelID").value = selectedid; __doPostBack("lbDeleteProject", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ProjectDesc" />
        <asp:TemplateColumn><ItemTemplate><a href="<%# Eval("ProjectURL") %>"><%# Eval("ProjectName") %></a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDeleteProject" runat="server" />
    <input type="hidden" id="hdDelID" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="javascript:window.open('CompetencyExamMaintain.aspx')">新增</a>
    <a href="javascript:window.open('CompetencyExamMaintain.aspx?id=' + selectedid)">修改</a>
    <a href="javascript:f_delete()">删除</a>
  </form>
</body>
</html>
