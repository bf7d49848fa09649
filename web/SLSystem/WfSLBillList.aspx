<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.WfSLBillList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfSLBillList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FSubject" />
        <asp:BoundColumn DataField="FCreateDate" />
      </Columns>
    </kd:KDGrid>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };
function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }</script>
<% string page = Request["serviceType"] == "2" ? "WfSLAdjustmentApply.aspx" : "WfSLWageApply.aspx"; %>
    <a href="<%= page %>?working=<%: Request["working"] %>&amp;rankcode=<%: Request["rankcode"] %>&amp;status=1" target="_top">新增</a>
    <a href="#" onclick="window.open('<%= page %>?working=<%: Request["working"] %>&amp;rankcode=<%: Request["rankcode"] %>&amp;status=1&amp;BillId=' + itemid, '_top')">修改</a>
    <a href="#" onclick="if (post('WfSLBillList.aspx?method=delete&amp;serviceType=<%: Request["serviceType"] %>&amp;working=<%: Request["working"] %>', '&lt;Root&gt;' + itemid + '&lt;/Root&gt;') == 'true') location.reload()">删除</a>
  </form>
</body>
</html>
