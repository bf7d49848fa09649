<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassTypeEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassTypeEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <asp:TextBox id="txtParent" runat="server" />
    <input type="hidden" id="hdParent" runat="server" />
    <script type="text/javascript">
      // 上级类别选择窗口（ClassTypeTree）的确定交回所选类别
      function f_setClassType(id, name) { document.getElementById("hdParent").value = id; document.getElementById("txtParent").value = name; }
    </script>
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="rfvCode" runat="server" ControlToValidate="txtCode" />
    <a href="#" onclick="window.open('ClassTypeTree.aspx?omitid=<%= Id %>')">所属分类</a>
  </form>
</body>
</html>
