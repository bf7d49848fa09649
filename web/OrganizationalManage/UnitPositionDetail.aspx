<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.UnitPositionDetail" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UnitPositionDetail</title>
  <script type="text/javascript">
    function employee_onclick(id) { location.href = '../HumanManage/InfoMain.aspx?emid=' + id; }
    function positioninfo(id) { location.href = 'UnitPositionDetail.aspx?positionid=' + id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbname" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:Label id="lbjob" runat="server" />
    <asp:Label id="lbnum" runat="server" />
    <asp:Label id="lbnownum" runat="server" />
    <asp:Label id="lbup" runat="server" />
    <asp:Label id="lbowners" runat="server" />
    <asp:DataList id="dlNextPos" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
    <asp:Label id="lbInPositionNum" runat="server" />
  </form>
</body>
</html>
