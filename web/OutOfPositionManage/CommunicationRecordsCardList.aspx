<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.CommunicationRecordsCardList" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CommunicationRecordsCardList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbInfo" runat="server" />
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbModify" runat="server" />
    <hr:OrganizationalMultiInputShowControl id="MultiViewerControl" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="PageRtnValue" runat="server" />
    <input type="hidden" id="trainnoteflag" runat="server" />
    <input type="hidden" id="isFromWorkFlow" runat="server" />
    <a href="CommunicationRecordsCard.aspx?IsFromWorkFlow=<%= isFromWorkFlow.Value %>&amp;EmployeeID=<%= Request.Params["EmployeeID"] %>" target="_blank">新增</a>
  </form>
</body>
</html>
