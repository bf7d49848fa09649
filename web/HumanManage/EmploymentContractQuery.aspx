<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.HumanManage.EmploymentContractQuery" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmploymentContractQuery</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtEmployees" runat="server" />
    <asp:Label id="lblNoContractDescription" runat="server" />
    <asp:Label id="lblContractInTimeDescription" runat="server" />
    <asp:Label id="lblContractOutOfTimeDescription" runat="server" />
    <asp:Label id="lblSearchRemark" runat="server" />
    <asp:Label id="lblSearchWay" runat="server" />
    <asp:Label id="lblContractInTime" runat="server" />
    <asp:Label id="lblNoContract" runat="server" />
    <asp:Label id="lblContractOnTime" runat="server" />
    <a href="WorkContractForInvalidationReport.aspx"><asp:Label id="lblSearchNoContract" runat="server" /></a>
    <a href="ContractOfEmployees.aspx?Type=YYXHT"><asp:Label id="lblSearchContractInTime" runat="server" /></a>
    <a href="ContractOfEmployees.aspx?Type=YHTWYW"><asp:Label id="lblSearchContractOnTime" runat="server" /></a>

    <asp:RadioButtonList id="rblstSearchWay" runat="server"><asp:ListItem Value="0" /><asp:ListItem Value="1" /></asp:RadioButtonList>
    <uc1:framebase id="barTitle" runat="server" />
  </form>
</body>
</html>
