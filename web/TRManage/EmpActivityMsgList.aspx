<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpActivityMsgList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpActivityMsgList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Subject" />
        <asp:BoundColumn DataField="Content" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="projectid" runat="server" />
    <asp:LinkButton id="lbProject" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <input type="hidden" id="hdActivityMsgId" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbCancelQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdActivityMsgId.value = id; } };</script>
    <a href="#" onclick="window.open('TrainActivityMsgEdit.aspx?from=EmpView&amp;logid=' + itemid)">查看</a>
  </form>
</body>
</html>
