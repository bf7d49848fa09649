<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperInstanceList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperInstanceList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PaperName" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="CreateDate" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="#" onclick="window.open('PaperExamCollect.aspx?paperinstanceid=' + itemid)">考试人员</a>
    <a href="#" onclick="window.open('PaperExamFeedback.aspx?paperinstanceid=' + itemid + '&amp;paperid=' + row.getAttribute('itemPaperID'))">考试统计</a>
    <a href="#" onclick="window.open('PaperExamGradeSet.aspx?paperinstanceid=' + itemid + '&amp;paperid=' + row.getAttribute('itemPaperID'))">考试等级设置</a>
  </form>
</body>
</html>
