<%@ Page Language="C#" Inherits="HR_APPWeb.Appraisal.AppraisalReport_BatchPatchInput" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_BatchPatchInput</title>
</head>
<body>
  <form id="BatchModifyAppraisalResult" runat="server">
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
