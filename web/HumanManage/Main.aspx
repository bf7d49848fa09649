<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.Main" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Main</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="ContractMain.aspx">合同类别与合同</a>
    <a href="ContractOfEmployeesManage.aspx?Type=HTGL">职员合同管理表</a>
    <a href="EmploymentContractQuery.aspx">劳动合同速查</a>

  </form>
</body>
</html>
