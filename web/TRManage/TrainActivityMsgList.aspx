<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityMsgList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityMsgList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Subject" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="SendFlagName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="projectid" runat="server" />
    <asp:LinkButton id="lbProject" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <input type="hidden" id="hdActivityMsgId" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbCancelQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbSend" runat="server" Text="发布" />
    <asp:Literal id="ltscript" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdActivityMsgId.value = id; } };</script>
    <a href="TrainActivityMsgEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('TrainActivityMsgEdit.aspx?logid=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainActivityMsgSend.aspx?msgid=' + itemid)">信息发送</a>
  </form>
</body>
</html>
