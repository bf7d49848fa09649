<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VocationSetForPerson" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationSetForPerson</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="condition" runat="server" />
    <input type="hidden" id="emp_id" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="periodname" />
        <asp:BoundColumn DataField="name" />
        <asp:BoundColumn DataField="VocationTypeQuota" />
        <asp:BoundColumn DataField="lostDays" />
        <asp:BoundColumn DataField="VocationTypeRemainDays" />
      </Columns>
    </kd:KDGrid>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <a href="PersonalRecordQuery.aspx?EM_ID=<%: Request["EM_ID"] %>&amp;QueryVocation=true" target="_blank">查询</a>
    <script type="text/javascript">
      // 查询页交回的条件放入 condition，再刷新列表
      function f_filter(v) { document.getElementById("condition").value = v; __doPostBack("lbRefresh", ""); }
    </script>
  </form>
</body>
</html>
