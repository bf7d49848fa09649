<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PropPosition" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PropPosition</title>
  <script>
    // 推断: the incumbents' links open the employee's information (InfoMain, as the employee list opens it).
    function employee_onclick(id) { location.href = '../HumanManage/InfoMain.aspx?emid=' + id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="ModifyPosition.aspx?id=<%= m_position %>">修改</a>
    <asp:Label id="lbname" runat="server" />
    <asp:Label id="lbTypeName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:Label id="lbjob" runat="server" />
    <asp:Label id="lbnum" runat="server" />
    <asp:Label id="NextPosNum" runat="server" />
    <asp:Label id="AllPostNum" runat="server" />
    <asp:Label id="lbPositionSelfCode" runat="server" />
    <asp:Label id="PositionSettingProperty" runat="server" />
    <asp:Label id="ExceedPositionSettingNum" runat="server" />
    <asp:Label id="lbup" runat="server" />
    <asp:DataList id="dlNextPos" runat="server">
      <ItemTemplate><a href="PropPosition.aspx?pid=<%# Eval("ID") %>"><%# Eval("Name") %></a> <%# DisplayEmployees(Eval("ID")) %></ItemTemplate>
    </asp:DataList>
    <asp:Label id="lbInPosNum" runat="server" />
    <asp:DataList id="Datalist1" runat="server">
      <ItemTemplate><a href="javascript:employee_onclick('<%# Eval("ID") %>')"><%# Eval("Name") %></a></ItemTemplate>
    </asp:DataList>
    <asp:Label id="lbPartNum" runat="server" />
    <asp:DataList id="Datalist2" runat="server">
      <ItemTemplate><a href="javascript:employee_onclick('<%# Eval("ID") %>')"><%# Eval("Name") %></a></ItemTemplate>
    </asp:DataList>
    <asp:Label id="lbInPositionNum" runat="server" />
    <asp:DataList id="Datalist3" runat="server">
      <ItemTemplate><a href="javascript:employee_onclick('<%# Eval("ID") %>')"><%# Eval("Name") %></a></ItemTemplate>
    </asp:DataList>
    <asp:Label id="lblTransferOutNum" runat="server" />
    <asp:DataList id="Datalist4" runat="server">
      <ItemTemplate><a href="javascript:employee_onclick('<%# Eval("ID") %>')"><%# Eval("Name") %></a></ItemTemplate>
    </asp:DataList>
    <asp:Label id="lblTransferInNum" runat="server" />
    <asp:DataList id="Datalist5" runat="server">
      <ItemTemplate><a href="javascript:employee_onclick('<%# Eval("ID") %>')"><%# Eval("Name") %></a></ItemTemplate>
    </asp:DataList>
    <%= tagName %>
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="hdKDFTitle" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
