<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.GradeControl" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GradeControl</title>
  <script type="text/javascript">
    // The rows carry their key as itemid, their company and grades as attributes; 删除 takes the row last clicked as its last
    // parameter, 修改 all four.
    var itemid = "", row;
    document.onclick = function (e) { var r = e.target.closest("[itemid]"); if (r) { row = r; itemid = r.getAttribute("itemid"); } };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="GradeControlName" />
        <asp:BoundColumn DataField="FirstGradeName" />
        <asp:BoundColumn DataField="LastGradeName" />
      </Columns>
    </kd:KDGrid>
    <a href="GradeControlSet.aspx" target="_blank">新建</a>
    <a href="GradeControlSet.aspx?mode=modify" target="_blank" onclick="this.href = 'GradeControlSet.aspx?mode=modify&amp;unitID=' + row.getAttribute('Companyid') + '&amp;GradeControlID=' + itemid + '&amp;FirstGradeID=' + row.getAttribute('FirstGradeID') + '&amp;lastGradeID=' + row.getAttribute('lastGradeID')">修改</a>
    <a href="DropGradeControl.aspx?GradeControlid=" target="_blank" onclick="go(this)">删除</a>
  </form>
</body>
</html>
