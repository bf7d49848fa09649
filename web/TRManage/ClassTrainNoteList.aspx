<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.ClassTrainNoteList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ClassTrainNoteList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="ClassCode" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="TrainCost" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="NoteStatus" />
        <asp:BoundColumn DataField="HasAttended" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
