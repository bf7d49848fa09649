<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainQuestionnaireStat" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainQuestionnaireStat</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtFill" runat="server" />
    <input type="hidden" id="hdlogTime" runat="server" />
    <kdweb:DatePicker id="dpLogTime" for="hdlogTime"></kdweb:DatePicker>
    <erp:KDErpButton id="imgBtnSubmit" runat="server" />
    <erp:KDErpButton id="imgBtnSave" runat="server" />
    <input type="hidden" id="hdtrainNoteID" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <input type="hidden" id="hdlogdate" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
