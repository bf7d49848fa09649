<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.HumanManage.TeamMemberManage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TeamMemberManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbTeamName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点"名称~ID~代码~类别"：列出该单元可加入小组的职员（hdunitid 改变后回发）
      function f_setUnit(node) { document.getElementById("hdunitid").value = node.split("~")[1]; __doPostBack("LinkButton1", ""); }
    </script>
    <asp:ListBox id="lbcanadd" runat="server" />
    <asp:ListBox id="lbhavemembers" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:ImageButton id="imgBtnAdd" runat="server" />
    <asp:ImageButton id="imgBtnDel" runat="server" />
  </form>
</body>
</html>
