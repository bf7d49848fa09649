<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainTeacherEvaluteList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainTeacherEvaluteList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ClassCode" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassTypeName" />
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="RealBeginDate" />
        <asp:BoundColumn DataField="RealEndDate" />
        <asp:BoundColumn DataField="RealHours" />
        <asp:BoundColumn DataField="TeacherCost" />
        <asp:BoundColumn DataField="QuestionnaireName" />
        <asp:BoundColumn DataField="AvgScore" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
