<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.InfoMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InfoMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddl_info2" AutoPostBack="true" runat="server" />
    <asp:Label id="pName" runat="server" />
    <input type="hidden" id="complexSearchResult" runat="server" />
    <input type="hidden" id="newEmployeeName" runat="server" />
    <input type="hidden" id="newEmployeeType" runat="server" />
    <input type="hidden" id="operateType" runat="server" />
    <input type="hidden" id="reservedFresh" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <uc1:framebase id="MyFrame1" runat="server" />
    <iframe src="EmpBaseInfo.aspx?emid=<%= m_emid %>"></iframe>
    <iframe name="frmInfo" src="<%= m_IframeSrc %>"></iframe>
  </form>
</body>
</html>
