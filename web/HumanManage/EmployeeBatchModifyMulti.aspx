<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchModifyMulti" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchModifyMulti</title>
  <script type="text/javascript">
    // 过滤：过滤页交回"条件$排序$修改字段$范围"（员工批查询 YGPCX），放入 hdSql 再按它列出
    function f_filter(sql) { document.getElementById("hdSql").value = sql; __doPostBack("lbFilter", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Panel id="LeftPanel" runat="server" />
    <asp:DropDownList id="ddl_Tables" runat="server" AutoPostBack="true" />
    <asp:Table id="LeftTable" runat="server" />
    <asp:RadioButtonList id="radioButtonList" runat="server" AutoPostBack="true" />
    <input type="hidden" id="hdSql" runat="server" />
    <input type="hidden" id="windowMode" runat="server" />
    <input type="hidden" id="UrlTableID" runat="server" />
    <input type="hidden" id="UrlEmpID" runat="server" />
    <% if (UrlEmpID.Value != "" && UrlTableID.Value != "") { %><iframe name="frmChild" src="EmployeeBatchModifyMultiChild.aspx?EmployeeID=<%= UrlEmpID.Value %>&TableID=<%= UrlTableID.Value %>"></iframe><% } %>

    <a href="javascript:window.open('../Public/ReportFilter.aspx?usedfor=HumanManage&Type=YGPCX')">过滤</a>
    <asp:LinkButton id="lbFilter" runat="server" />
  </form>
</body>
</html>
