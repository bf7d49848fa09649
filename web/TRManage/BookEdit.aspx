<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择单位</a>
    <script type="text/javascript">
      // 组织单元选择（OrgUnitTree 的确定）交回"名称~ID~编码"：图书的所属单位 ID 入 hdUnitId，名称入 txtUnit
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnitId").value = n[1]; document.getElementById("txtUnit").value = n[0]; }
    </script>
    <erp:KDErpButton id="OKBtn" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <input type="text" id="lbShowText" runat="server" />
    <input type="hidden" id="PageSize" runat="server" />
    <asp:DropDownList id="drpCategory" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <input type="button" id="CancleBtn" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtPublishRoom" runat="server" />
    <asp:TextBox id="txtAuthor" runat="server" />
    <asp:TextBox id="txtPrice" runat="server" />
    <asp:TextBox id="txtQuantity" runat="server" />
    <input type="hidden" id="hdPublishTime" runat="server" />
    <kdweb:DatePicker id="dpPublishTime" for="hdPublishTime"></kdweb:DatePicker>
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RegularExpressionValidator id="quantity_REV" runat="server" ControlToValidate="txtQuantity" />
    <asp:RegularExpressionValidator id="price_REV" runat="server" ControlToValidate="txtPrice" />
  </form>
</body>
</html>
