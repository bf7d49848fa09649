<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchCopy" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchCopy</title>
  <script type="text/javascript">
    // 过滤：过滤页交回"条件$排序$修改字段$范围"（员工批查询 YGPCX），放入 hdSql 再按它列出
    function f_filter(sql) { document.getElementById("hdSql").value = sql; __doPostBack("lbFilter", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Panel id="LeftPanel" runat="server" />
    <asp:Panel id="RightPanel" runat="server" />
    <asp:Table id="RightTable" runat="server" />
    <asp:LinkButton id="lb_Save" runat="server" />
    <asp:Table id="LeftTable" runat="server" />
    <input type="hidden" id="windowMode" runat="server" />
    <input type="hidden" id="hdSql" runat="server" />
    <a href="javascript:window.open('../Public/ReportFilter.aspx?usedfor=HumanManage&Type=YGPCX')">过滤</a>
    <asp:LinkButton id="lbFilter" runat="server" />
    <input type="hidden" id="refresh" runat="server" />
    <asp:Literal id="message" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="hdSalarySynSucess" runat="server" />
    <asp:Literal id="ltInfo" runat="server" />
  </form>
</body>
</html>
