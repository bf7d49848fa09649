<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.SuggestionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SuggestionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbCancelQuery" runat="server" />
    <input type="hidden" id="projectid" runat="server" />
    <asp:LinkButton id="lbProject" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <input type="hidden" id="checkid" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="hdDelIds" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdDelIds.value = id; } };</script>
    <a href="#" onclick="window.open('SuggestionView.aspx?logid=' + itemid)">查看</a>
  </form>
</body>
</html>
