<%@ Page Language="C#" Inherits="ZalleRia.ATSManage.WfATSSegmentTye" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSSegmentTye</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdBillID" runat="server" />
  </form>
</body>
</html>
