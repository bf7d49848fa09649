<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalActivityViewRightEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalActivityViewRightEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdProcessDefXml" runat="server" />
    <input type="hidden" id="hdRelationId" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
  </form>
</body>
</html>
