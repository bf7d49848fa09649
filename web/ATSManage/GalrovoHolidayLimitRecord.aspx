<%@ Page Language="C#" Inherits="HSWebUI.ATSManage.GalrovoHolidayLimitRecord" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GalrovoHolidayLimitRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="FPeriodYear" />
        <asp:BoundColumn DataField="FPeriod" />
        <asp:BoundColumn DataField="FStartTime" />
        <asp:BoundColumn DataField="FEndTime" />
        <asp:BoundColumn DataField="FBeginCount" />
        <asp:BoundColumn DataField="FOT1" />
        <asp:BoundColumn DataField="FOT2" />
        <asp:BoundColumn DataField="FOT3" />
        <asp:BoundColumn DataField="FOT4" />
        <asp:BoundColumn DataField="FCount" />
        <asp:BoundColumn DataField="FAddCount" />
        <asp:BoundColumn DataField="FUsedCount" />
        <asp:BoundColumn DataField="fleftcount" />
        <asp:BoundColumn DataField="FNextMinusCount" />
        <asp:BoundColumn DataField="flefttimes" />
        <asp:BoundColumn DataField="fstatusname" />
        <asp:BoundColumn DataField="FOperatorName" />
        <asp:BoundColumn DataField="FOperateTime" />
        <asp:BoundColumn DataField="FOperatorIP" />
        <asp:BoundColumn DataField="FOperatorHost" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="condition" runat="server" />
    <input type="hidden" id="emp_id" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="GalrovoHolidayLimitFilter.aspx?EM_ID=<%= EM_ID %>" target="_blank">过滤</a>
    <script type="text/javascript">
      // 查询页交回的条件放入 condition，再刷新列表
      function f_filter(v) { document.getElementById("condition").value = v; __doPostBack("lbRefresh", ""); }
    </script>
  </form>
</body>
</html>
