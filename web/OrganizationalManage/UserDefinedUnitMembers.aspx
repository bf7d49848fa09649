<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.UserDefinedUnitMembers" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserDefinedUnitMembers</title>
  <script type="text/javascript">
    // OrgUnitTree's 确定 ("name~id~code"): the unit whose members may be added; its change (hdunitid) lists them on the post.
    function f_setUnit(node) {
      var n = node.split("~");
      document.getElementById("txtUnit").value = n[0];
      document.getElementById("hdunitid").value = n[1];
      __doPostBack("LinkButton1", "");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbUnknowUnitName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" /> <a href="javascript:void window.open('OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:ListBox id="lbcanadd" runat="server" />
    <asp:ListBox id="lbhavemembers" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:ImageButton id="addMember" runat="server" />
    <asp:ImageButton id="deleteMember" runat="server" />
    <asp:ImageButton id="addAllMember" runat="server" />
    <asp:ImageButton id="deleteAllMember" runat="server" />
  </form>
</body>
</html>
