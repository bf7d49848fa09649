<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperExamResultShow" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperExamResultShow</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Table id="tbContent" runat="server" />
    <asp:Label id="lbTitle" runat="server" />
    <input type="hidden" id="examid" runat="server" />
    <input type="hidden" id="empid" runat="server" />
  </form>
</body>
</html>
