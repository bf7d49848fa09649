<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.LevelScoreList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LevelScoreList</title>
  <script type="text/javascript">
    // 选中的等级：点击行首序号（KDGrid 以 itemid 给出该行的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_OK" runat="server" />
    <erp:KDErpButton id="btn_Cancel" runat="server" />
    <erp:KDErpButton id="btn_Cancel2" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Label id="MessInfo" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FValue" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
    <% if (!isRefFlag) { %>
    <a href="javascript:window.open('LevelScoreEdit.aspx?groupId=<%= Request.QueryString["groupId"] %>&pageType=<%= pageType %>')">新增等级</a>
    <a href="javascript:window.open('LevelScoreDrop.aspx?DeleteItemsID=' + selectedid + '&pageType=<%= pageType %>')">删除等级</a>
    <% } %>
    <a href="javascript:window.open('LevelScoreEdit.aspx?groupId=<%= Request.QueryString["groupId"] %>&pageType=<%= pageType %>&levelscoreId=' + selectedid)">修改等级</a>
  </form>
</body>
</html>
