<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessorySearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessorySearch</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="lterrmsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" />
      // 查找条件"名称~类别~日期"交回打开它的文档列表
      if (typeof pageReturnValue == "string" && window.opener) opener.f_search(pageReturnValue);</script>

    <asp:TextBox id="accessoryName" runat="server" />
    <input type="hidden" id="hdCategoryID" runat="server" />
    <input type="hidden" id="hdParentID" runat="server" />
    创建日期 <input type="hidden" id="hdCreateDate" runat="server" /><kdweb:DatePicker id="dpCreateDate" for="hdCreateDate"></kdweb:DatePicker>
    <input type="text" id="SuccessMsg" runat="server" />
    <asp:CheckBox id="accName" runat="server" />
    <asp:CheckBox id="cat" runat="server" />
    <asp:CheckBox id="date" runat="server" />
    <asp:DropDownList id="categories" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" OnClientClick="window.close(); return false;" />

    <asp:LinkButton id="lbSure" runat="server" />
  </form>
</body>
</html>
