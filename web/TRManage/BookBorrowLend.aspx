<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookBorrowLend" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookBorrowLend</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <erp:KDErpButton id="OKBtn" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="text" id="lbShowText" runat="server" />
    <input type="hidden" id="PageSize" runat="server" />
    <asp:DropDownList id="drpCategory" runat="server" />
    <input type="button" id="CancleBtn" runat="server" />
    <asp:TextBox id="txtPublishRoom" runat="server" />
    <asp:TextBox id="txtAuthor" runat="server" />
    <asp:TextBox id="txtQuantity" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <asp:TextBox id="txtNumber" runat="server" />
    <input type="hidden" id="hdLendTime" runat="server" />
    <kdweb:DatePicker id="dpLendTime" for="hdLendTime"></kdweb:DatePicker>
    <img id="Img1" runat="server" />
    <asp:TextBox id="txtLender" runat="server" />
    <a href="#" onclick="F7Open('employee', false, 'f_setLender', '<%= RangsCode %>'); return false;">选择借书人</a>
    <input type="hidden" id="txtLenderID" runat="server" />
    <script type="text/javascript">
      // 职员选择（F7 页 employee，单选）交回借书人：ID 入 txtLenderID，姓名入 txtLender
      function f_setLender(ids, names) {
        document.getElementById("txtLenderID").value = ids[0];
        document.getElementById("txtLender").value = names[0];
      }
    </script>
    <asp:Label id="txtCodeErr" runat="server" />
    <asp:TextBox id="txtCode" runat="server" AutoPostBack="true" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
