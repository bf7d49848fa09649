<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSFlows.WfATSSubjectList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSSubjectList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FSubject" />
        <asp:BoundColumn DataField="FCreateTime" />
      </Columns>
    </kd:KDGrid>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="#" onclick="window.open('../ATSManage/WfATSSegmentTye.aspx?BillId=' + itemid + '&amp;serviceType=<%: Request["serviceType"] %>&amp;rankcode=<%= PermissionString %>&amp;ProcessID=<%: Request["processID"] %>')">修改</a>
    <a href="#" onclick="var x = new XMLHttpRequest(); x.open('POST', 'WfATSSubjectList.aspx?method=delete&amp;serviceType=<%: Request["serviceType"] %>&amp;processID=<%: Request["processID"] %>', false); x.send('&lt;Root&gt;' + itemid + '&lt;/Root&gt;'); if (x.responseText == 'true') location.reload()">删除</a>
  </form>
</body>
</html>
