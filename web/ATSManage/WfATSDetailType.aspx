<%@ Page Language="C#" Inherits="HSWebUI.ATSManage.WfATSDetailbyType" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSDetailbyType</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lblDetailDsc" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
