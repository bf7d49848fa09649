<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.EmployeeTableInfoMultiViewer" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeTableInfoMultiViewer</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbInfo" runat="server" />
    <script type="text/javascript">
      // 选中的记录：点击表中的一行（行上 itemID 为记录的 ID）；附件表（InputFile）先上传附件
      var rowid = "", query = "TableID=<%= Request["TableID"] %>&EmployeeID=<%= Request["EmployeeID"] %>&DisplayAll=<%= Request["DisplayAll"] %>";
      document.onclick = function (e) { var r = e.target.closest("tr[itemID]"); if (r) rowid = r.getAttribute("itemID"); };
      function f_doadd() { window.open(<%= InputFile ? "\"../HumanManage/AccessoryForm.aspx?Mode=Add&IsApplicant=&\"" : "\"EmployeeTableInfoMultiEdit.aspx?MultiInput=true&\"" %> + query); }
      function f_domodify() { window.open("EmployeeTableInfoMultiEdit.aspx?" + query + "&RowId=" + rowid); }
    </script>
    <a href="javascript:f_doadd()">新增</a>
    <a href="javascript:f_domodify()">修改</a>
    <% if (IsPartTime) { %><a href="javascript:window.open('EmpPartTimeEndDate.aspx')">结束兼职</a><% } %>
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbModify" runat="server" />
    <asp:LinkButton id="lbEnd" runat="server" />

    <hr:OrganizationalMultiInputShowControl id="MultiViewerControl" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="PageRtnValue" runat="server" />
    <input type="hidden" id="trainnoteflag" runat="server" />
    <input type="hidden" id="delPartTimeIds" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
</body>
</html>
