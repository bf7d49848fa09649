<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityTree" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="fullName" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="Status" />
        <asp:BoundColumn DataField="CreateDate" />
        <asp:BoundColumn DataField="ApproveDate" />
        <asp:BoundColumn DataField="Budget" />
      </Columns>
    </kd:KDGrid>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 所点的活动行（行带 itemid 即活动 ID）；确定交回打开本页的培训记录列表：按该活动过滤（Condition 为"条件|排序"）后查询
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
      function f_ok() {
        if (!row) return;
        opener.document.getElementById("Condition").value = "N.ActivityID = '" + row.getAttribute("itemid") + "'|";
        opener.__doPostBack("lbQuery", "");
        close();
      }
    </script>
    <a href="javascript:f_ok()">确定</a>
    <a href="javascript:close()">取消</a>
  </form>
</body>
</html>
