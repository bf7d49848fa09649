<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireList2" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireList2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="ItemAmount" />
        <asp:BoundColumn DataField="TotalScore" />
        <asp:BoundColumn DataField="CreateDate" />
        <asp:BoundColumn DataField="IsUsed" />
        <asp:BoundColumn DataField="Origin" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbExport" runat="server" Text="导出" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="companycode" runat="server" />
    <asp:LinkButton id="LinkDelete" runat="server" Text="删除" />
    <input type="hidden" id="selectcompanyids" runat="server" />
    <span id="companynames"></span>
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择公司</a>
    <script type="text/javascript">
      // 导出到的公司：每次在组织单元选择（OrgUnitTree 的确定，"名称~ID~编码"）中选一个，ID 以逗号连入 selectcompanyids
      function f_setUnit(node) {
        var n = node.split("~"), ids = document.getElementById("selectcompanyids");
        if (("," + ids.value + ",").indexOf("," + n[1] + ",") >= 0) return;
        ids.value = ids.value ? ids.value + "," + n[1] : n[1];
        document.getElementById("companynames").textContent += (ids.value == n[1] ? "" : "，") + n[0];
      }
    </script>
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="../RCManage/QuestionnaireEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('../RCManage/QuestionnaireEdit.aspx?qid=' + itemid)">修改</a>
    <a href="#" onclick="window.open('QuestionnaireItemList.aspx?qid=' + itemid + '&amp;isused=' + row.getAttribute('itemIsUsed') + '&amp;con=' + encodeURIComponent(Condition.value))">问卷题目</a>
    <a href="#" onclick="window.open('QuestionnairePreview.aspx?qid=' + itemid)">预览</a>
    <a href="#" onclick="location.href = 'QuestionnaireSend.aspx?qid=' + itemid">发送</a>
  </form>
</body>
</html>
