<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.EmpCriticalIncident" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpCriticalIncident</title>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 CriticalIncidentID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
  </script>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdg_table" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Type" />
        <asp:BoundColumn DataField="TimeGenerated" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="Score" />
        <asp:BoundColumn DataField="OwnerName" />
        <asp:BoundColumn DataField="CreateDate" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="FIsCheck" />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddl_Emp" runat="server" AutoPostBack="true" />
    <input type="hidden" id="ip_startTime" runat="server" />
    <kdweb:DatePicker id="dpIp_startTime" for="ip_startTime" onchange="document.forms[0].submit()"></kdweb:DatePicker>
    <input type="hidden" id="ip_stopTime" runat="server" />
    <kdweb:DatePicker id="dpIp_stopTime" for="ip_stopTime" onchange="document.forms[0].submit()"></kdweb:DatePicker>
    <input type="hidden" id="selectedID" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <a href="javascript:window.open('createcriticalincident.aspx?employeeID=' + document.getElementById('ddl_Emp').value)">新增</a>
    <a href="javascript:window.open('UpdateCriticalIncident.aspx?employeeID=' + document.getElementById('ddl_Emp').value + '&selectedID=' + selectedid)">修改</a>
    <a href="javascript:window.open('EmpCriticalIncidentDrop.aspx?selectedID=' + selectedid)">删除</a>
    <a href="javascript:window.open('CheckEmpCriticalIncident.aspx?selectedID=' + selectedid + ',1')">审核</a>
    <a href="javascript:window.open('CheckEmpCriticalIncident.aspx?selectedID=' + selectedid + ',0')">反审核</a>
  </form>
</body>
</html>
