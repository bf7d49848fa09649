<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.SetManageUnit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetManageUnit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyFrame1" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbFresh" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:RequiredFieldValidator id="txtDeptNameNotNull" runat="server" ControlToValidate="txtDeptName" />
    <input type="hidden" id="hdSelectedIDs" runat="server" />
    <asp:TextBox id="txtDeptName" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
