<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.HolidayDetailRecord" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HolidayDetailRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="condition" runat="server" />
    <input type="hidden" id="emp_id" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="FSheetNO" />
        <asp:BoundColumn DataField="FHolidayType" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="EndTime" />
        <asp:BoundColumn DataField="FLeaveLength" />
        <asp:BoundColumn DataField="FTypeUnit" />
        <asp:BoundColumn DataField="FullDay" />
        <asp:BoundColumn DataField="FSubmitDate" />
        <asp:BoundColumn DataField="FReason" />
        <asp:BoundColumn DataField="Limit" />
        <asp:BoundColumn DataField="FStatus" />
        <asp:BoundColumn DataField="Dept" />
      </Columns>
    </kd:KDGrid>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <a href="../ATSFlows/WfATSOverTime.aspx?EM_ID=<%: Request["EM_ID"] %>" target="_blank">查询</a>
    <script type="text/javascript">
      // 查询页（推断：WfATSOverTime 交回本页读的"开始日期,结束日期,…"）交回的条件放入 condition，再刷新列表
      function f_filter(v) { document.getElementById("condition").value = v; __doPostBack("lbRefresh", ""); }
    </script>
  </form>
</body>
</html>
