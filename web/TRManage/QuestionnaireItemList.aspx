<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireItemList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireItemList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Number" />
        <asp:BoundColumn DataField="QuestionPointName" />
        <asp:BoundColumn DataField="Score" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="qid" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="LinkDelete" runat="server" Text="删除" />
    <input type="hidden" id="usedstatus" runat="server" />
    <input type="hidden" id="condi" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="#" onclick="window.open('QuestionnaireItemEdit.aspx?qid=' + qid.value)">新增</a>
    <a href="#" onclick="window.open('QuestionnaireItemEdit.aspx?qid=' + qid.value + '&amp;qiid=' + itemid)">修改</a>
    <a href="#" onclick="window.open('QuestionnaireItemEdit.aspx?view=true&amp;qid=' + qid.value + '&amp;qiid=' + itemid)">查看</a>
    <a href="#" onclick="location.href = 'QuestionnaireList2.aspx?condi=' + encodeURIComponent(condi.value)">返回</a>
  </form>
</body>
</html>
