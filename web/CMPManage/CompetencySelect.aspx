<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencySelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencySelect</title>
  <script type="text/javascript">
    // 所选的素质指标：点击行首序号加入（KDGrid 以 itemid 给出素质指标的 ID，行的 content 给出其内容），确定交回打开选择页的窗口
    var ids = [], names = [];
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) { ids.push(a.getAttribute("itemid")); names.push(a.closest("tr").getAttribute("content")); } };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="top.opener.f_setCompetency(ids.join(','), names); top.close(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDrop" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
  </form>
</body>
</html>
