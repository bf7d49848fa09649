<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.ViewPosition" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ViewPosition</title>
  <script type="text/javascript">
    function employee_onclick(id) { location.href = '../HumanManage/InfoMain.aspx?emid=' + id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbname" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:Label id="lbjob" runat="server" />
    <asp:Label id="lbnum" runat="server" />
    <asp:Label id="NextPosNum" runat="server" />
    <asp:Label id="AllPostNum" runat="server" />
    <asp:Label id="lbInPosNum" runat="server" />
    <asp:Label id="lbPartNum" runat="server" />
    <asp:Label id="lbInPositionNum" runat="server" />
    <asp:Label id="lbup" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:DataList id="dlNextPos" runat="server" />
    <asp:DataList id="Datalist1" runat="server" />
    <asp:DataList id="Datalist2" runat="server" />
    <asp:DataList id="Datalist3" runat="server" />
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
  </form>
</body>
</html>
