<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.PositionChange" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionChange</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPosition" runat="server" /> <a href="../OrganizationalManage/PositionTree.aspx" onclick="window.open(this.href); return false;">选择职位</a>
    <script type="text/javascript">
      // 职位选择窗口（PositionTree）的确定交回所选职位：lbSetPosition 查其是否可调入并带出其单位、职务与职级
      function f_setPosition(id, name) { document.getElementById("hdNewPositionId").value = id; document.getElementById("txtPosition").value = name; __doPostBack("lbSetPosition", ""); }
    </script>
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdNewPositionId" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdInPostDate" runat="server" />
    <input type="hidden" id="hdEnterDate" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSetPosition" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltMsg" runat="server" /></script>
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
