<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="FIsClassHasContract" />
        <asp:BoundColumn DataField="FIsClassHasCertificate" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="Rangecodes" runat="server" />
  </form>
</body>
</html>
