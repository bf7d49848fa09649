<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.RuleScheme" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RuleScheme</title>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 方案的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    function f_delete() { document.getElementById("hdSchemeId").value = selectedid; __doPostBack("lbnDelete", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Remark" />
        <asp:BoundColumn DataField="CreateDate" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnDelete" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="javascript:window.open('RuleSchemeEdit.aspx')">新增</a>
    <a href="javascript:window.open('RuleSchemeEdit.aspx?SchemeID=' + selectedid)">修改</a>
    <a href="javascript:f_delete()">删除</a>
  </form>
</body>
</html>
