<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperSend" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperSend</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <img id="Img1" runat="server" />
    <img id="Img2" runat="server" />
    <img id="Img3" runat="server" />
    <asp:RadioButton id="rbType1" runat="server" AutoPostBack="true" />
    <asp:RadioButton id="rbType2" runat="server" AutoPostBack="true" />
    <asp:RadioButton id="rbCheck1" runat="server" />
    <asp:RadioButton id="rbCheck2" runat="server" />
    <asp:RadioButton id="rbCheck3" runat="server" />
    <asp:LinkButton id="lbDept" runat="server" Text="列出人员" />
    <asp:LinkButton id="lbSend" runat="server" Text="发送" />
    <asp:ImageButton id="ImageAdd" runat="server" AlternateText="添加" />
    <asp:ImageButton id="ImageDel" runat="server" AlternateText="删除" />
    <asp:ImageButton id="ImageAddAll" runat="server" AlternateText="全部添加" />
    <asp:ImageButton id="ImageDelAll" runat="server" AlternateText="全部删除" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:ListBox id="lbMemberList" runat="server" />
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <input type="hidden" id="EmpID" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <a href="#" onclick="F7Open('employee', false, 'f_setEmp', document.getElementById('RangesCode').value); return false;">选择指定人</a>
    <script type="text/javascript">
      // 职员选择（F7 页 employee，单选）交回"指定人"：ID 入 EmpID，姓名入 txtEmp
      function f_setEmp(ids, names) { document.getElementById("EmpID").value = ids[0]; document.getElementById("txtEmp").value = names[0]; }
    </script>
    <input type="hidden" id="DeptID" runat="server" />
    <asp:TextBox id="txtDept" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择部门</a>
    <script type="text/javascript">
      // 组织单元选择（OrgUnitTree 的确定）交回"名称~ID~编码"：部门 ID 与名称，"列出人员"（lbDept）据 DeptID 列出其人员
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("DeptID").value = n[1]; document.getElementById("txtDept").value = n[0]; }
    </script>
    <input type="hidden" id="hdStopTime" runat="server" />
    <kdweb:DatePicker id="dpStopTime" for="hdStopTime"></kdweb:DatePicker>
    <input type="hidden" id="RangesCode" runat="server" />
    <input type="hidden" id="pid" runat="server" />
  </form>
</body>
</html>
