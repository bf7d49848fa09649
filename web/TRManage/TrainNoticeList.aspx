<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainNoticeList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoticeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="TrainPeriod" />
        <asp:BoundColumn DataField="DeadLine" />
        <asp:BoundColumn DataField="SenderName" />
        <asp:BoundColumn DataField="StatusShowed" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <input type="hidden" id="hdAppId" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbApprove" runat="server" Text="批准" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <a href="TrainNoticeEdit.aspx?code=<%= Code %>" target="_blank">新增</a>
    <a href="#" onclick="window.open('TrainNoticeEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainNoticeEdit.aspx?view=1&amp;id=' + itemid)">查看</a>
    <a href="#" onclick="window.open('SendTrainNotice.aspx?notice=' + itemid)">发送</a>
    <a href="#" onclick="window.open('TrainNoticeProcess.aspx?noticeid=' + itemid)">征集过程</a>
    <a href="#" onclick="window.open('TrainNoticeRequirmentList.aspx?noticeid=' + itemid)">需求汇总</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=sctz&amp;id=' + itemid).then(function () { location.reload(); })">删除</a>
  </form>
</body>
</html>
