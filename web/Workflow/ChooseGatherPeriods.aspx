<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.ChooseGatherPeriods" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChooseGatherPeriods</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" />
    <asp:DropDownList id="ddlType" runat="server" />
    <asp:DropDownList id="ddlOperate" runat="server" />
    <asp:TextBox id="txtKey" runat="server" />
    <asp:Button id="btnSearch" runat="server" />
  </form>
</body>
</html>
