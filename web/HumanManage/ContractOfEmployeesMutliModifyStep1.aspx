<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesMutliModifyStep1" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesMutliModifyStep1</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="mytable" runat="server" />
    <input type="hidden" id="ownerType" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdEmpList" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdSelectedOwnerIDs" runat="server" />
    <input type="hidden" id="InOtherProcess" runat="server" />
    <input type="hidden" id="process_Id" runat="server" />
    <a href="javascript:window.open('ContractOfEmployeesMutliCalculator.aspx')">计算</a>
    <asp:LinkButton id="lbCreate" runat="server" />

    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
