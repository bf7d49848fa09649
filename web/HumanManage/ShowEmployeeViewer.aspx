<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ShowEmployeeViewer" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ShowEmployeeViewer</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hr:OrganizationalMultiViewerControl id="employeeinfoviewer" runat="server" />
    <kd:KDGrid id="dgJobLevelItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="JobName" />
        <asp:BoundColumn DataField="JobLevelName" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="StopDate" />
        <asp:BoundColumn DataField="JobCategory" />
        <asp:BoundColumn DataField="JobSystem" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
