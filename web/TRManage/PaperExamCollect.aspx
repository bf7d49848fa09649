<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperExamCollect" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperExamCollect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PaperName" />
        <asp:BoundColumn DataField="TotalScore" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="Mark" />
        <asp:BoundColumn DataField="ScoreSort" />
        <asp:BoundColumn DataField="Status" />
        <asp:BoundColumn DataField="GradeCode" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="paperinstanceid" runat="server" />
    <input type="hidden" id="condi" runat="server" />
    <input type="hidden" id="pageflag" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="#" onclick="window.open('PaperExamResultShow.aspx?examid=' + itemid)">查看试卷</a>
    <a href="#" onclick="window.open('PaperExamAppriase.aspx?examid=' + itemid)">阅卷</a>
  </form>
</body>
</html>
