<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqNotice" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqNotice</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ListBox id="lbMemberList" runat="server" />
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <asp:ImageButton id="ibnAdd" runat="server" />
    <asp:ImageButton id="ibnDel" runat="server" />
    <asp:ImageButton id="ibnAddAll" runat="server" />
    <asp:ImageButton id="ibnDelAll" runat="server" />
    <asp:LinkButton id="lbDept" runat="server" />
    <asp:LinkButton id="lbSend" runat="server" />
    <img id="Img1" runat="server" alt="选择部门" onclick="window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')" />
    <script type="text/javascript">
      // The unit tree's 确定 hands "name~id~code~category": its departments are listed to choose from
      function f_setUnit(node) { var n = node.split("~"); if (!n[1]) return; document.getElementById("DeptID").value = n[1]; setTimeout(function () { __doPostBack("lbDept", ""); }, 0); }
    </script>
    <input type="hidden" id="checkid" runat="server" />
    <input type="hidden" id="SaveSuccess" runat="server" />
    <input type="hidden" id="SubPageSize" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="DeptID" runat="server" />
    <input type="hidden" id="RangesCode" runat="server" />
  </form>
</body>
</html>
