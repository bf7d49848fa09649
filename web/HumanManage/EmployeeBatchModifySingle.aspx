<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchModifySingle" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchModifySingle</title>
  <script type="text/javascript">
    // 过滤：过滤页交回"条件$排序$修改字段$范围"（员工批查询 YGPCX），放入 hdSql 再按它列出（filterReturn：回发时不按旧的列表翻页）
    function f_filter(sql) { document.getElementById("hdSql").value = sql; document.getElementById("filterReturn").value = "true"; __doPostBack("lbFilter", ""); }
    // 职称与任职单位的查找：记下该行的隐藏框（ID）与文本框（名称），职称打开 PositionTitleSelect（交回 f_setTitle），
    // 单位打开组织单元树 OrgUnitTree（交回 f_setUnit："名称~ID~代码~类别"）
    var lookupFields = null;
    function showSpecialityTree(hdId, txtId) { lookupFields = [hdId, txtId]; window.open("PositionTitleSelect.aspx"); }
    function showEmployeeUnitTree(hdId, txtId) { lookupFields = [hdId, txtId]; window.open("../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b"); }
    function f_setTitle(id, name) { document.getElementById(lookupFields[0]).value = id; document.getElementById(lookupFields[1]).value = name; }
    function f_setUnit(node) { var n = node.split("~"); document.getElementById(lookupFields[0]).value = n[1]; document.getElementById(lookupFields[1]).value = n[0]; }
  </script>
  <script src="../js/F7.js"></script>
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
    <script type="text/javascript">
      // 保存之后（ltInfo 交来 window_info()）：hdSalarySyn 带回未同步到薪资的职员时，告知之（推断）
      function window_info() { var s = document.getElementById("hdSalarySyn").value; if (s != "") alert(s); }
    </script>
    <asp:CheckBox id="cbxAutoSave" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="hdSalarySynSucess" runat="server" />
    <asp:TextBox id="txtChangePageIndex" runat="server" />
    <asp:Table id="tblPager" runat="server"><asp:TableRow><asp:TableCell id="First" runat="server" /><asp:TableCell id="Previous" runat="server" /><asp:TableCell id="Next" runat="server" /><asp:TableCell id="Last" runat="server" /><asp:TableCell id="ChangePageIndex" runat="server" /><asp:TableCell id="Ok" runat="server" /></asp:TableRow></asp:Table>
    <script type="text/javascript"><asp:Literal id="ltInfo" runat="server" /></script>
  </form>
</body>
</html>
