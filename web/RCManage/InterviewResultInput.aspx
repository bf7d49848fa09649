<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterviewResultInput" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterviewResultInput</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <asp:TextBox id="txtpenscore" runat="server" />
    <asp:TextBox id="txtinterviewscore" runat="server" />
    <asp:TextBox id="txtsynappraise" runat="server" />
    <asp:DropDownList id="drpinterviewappraise" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" Text="保存" />
    <input type="hidden" id="hinterviewid" runat="server" />
    <asp:LinkButton id="lbnCanBeHire" runat="server" Text="可录用" />
    <asp:LinkButton id="lbnNotHire" runat="server" Text="不录用" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
