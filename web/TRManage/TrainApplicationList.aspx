<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainApplicationList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainApplicationList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="ApplyDate" />
        <asp:BoundColumn DataField="StatusShowed" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <input type="hidden" id="hdAppId" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbApprove" runat="server" />
    <script type="text/javascript">
      // 所点的申请（行序号的 itemid）放入 hdAppId，"提交审批"（lbApprove）提交它
      document.onclick = function (e) { var id = e.target.getAttribute("itemid"); if (id) document.getElementById("hdAppId").value = id; };
    </script>
    <a href="javascript:__doPostBack('lbApprove', '')">提交审批</a>
  </form>
</body>
</html>
