<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityActorSelectReq" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>培训申请</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="ApplyDate" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="AppType" />
      </Columns>
    </kd:KDGrid>
    <p>
      <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="opener.hdReqId.value = itemid; opener.txtReqName.value = row.getAttribute('reqName'); opener.hdReqType.value = row.getAttribute('type'); opener.__doPostBack('lbnReq', ''); window.close(); return false;" />
      <erp:KDErpButton id="CancleBtn" runat="server" />
    </p>
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
  </form>
</body>
</html>
