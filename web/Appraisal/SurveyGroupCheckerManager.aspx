<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.SurveyGroupCheckerManager" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupCheckerManager</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="ECode" />
        <asp:BoundColumn DataField="EName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIDs" runat="server" />
    <input type="hidden" id="hdCheckerIDs" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddChecker" runat="server" />
  </form>
</body>
</html>
