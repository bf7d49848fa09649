<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchModifySingle" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchModifySingle</title>
  <script type="text/javascript">
    // 过滤：过滤页交回"条件$排序$修改字段$范围"（员工批查询 YGPCX），放入 hdSql 再按它列出（filterReturn：回发时不按旧的列表翻页）
    function f_filter(sql) { document.getElementById("hdSql").value = sql; document.getElementById("filterReturn").value = "true"; __doPostBack("lbFilter", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="AutoGenTable" runat="server" />
    <asp:ImageButton id="img_FirstPage" runat="server" />
    <asp:ImageButton id="img_Previous" runat="server" />
    <asp:ImageButton id="img_Next" runat="server" />
    <asp:ImageButton id="img_LastPage" runat="server" />
    <asp:ImageButton id="img_Ok" runat="server" />
    <input type="hidden" id="hdSql" runat="server" />
    <input type="hidden" id="filterReturn" runat="server" />
    <asp:LinkButton id="lb_Save" runat="server" />
    <a href="javascript:window.open('../Public/ReportFilter.aspx?usedfor=HumanManage&Type=YGPCX')">过滤</a>
    <asp:LinkButton id="lbFilter" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="ltInfo" runat="server" />
    <asp:CheckBox id="cbxAutoSave" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="hdSalarySynSucess" runat="server" />
    <asp:TextBox id="txtChangePageIndex" runat="server" />
    <asp:Table id="tblPager" runat="server"><asp:TableRow><asp:TableCell id="First" runat="server" /><asp:TableCell id="Previous" runat="server" /><asp:TableCell id="Next" runat="server" /><asp:TableCell id="Last" runat="server" /><asp:TableCell id="ChangePageIndex" runat="server" /><asp:TableCell id="Ok" runat="server" /></asp:TableRow></asp:Table>
  </form>
</body>
</html>
