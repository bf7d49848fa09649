<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.APPeriodSummarize" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APPeriodSummarize</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtBaseFuction" runat="server" />
    <asp:Label id="labUpdateDate" runat="server" />
    <input type="hidden" id="hdSelfName" runat="server" />
    <input type="hidden" id="hdSelfUnitId" runat="server" />
    <input type="hidden" id="hdSelfUnitName" runat="server" />
    <input type="hidden" id="hdSelfPositionId" runat="server" />
    <input type="hidden" id="hdSelfPositionName" runat="server" />
    <input type="hidden" id="hdSelfEnterDate" runat="server" />
    <input type="hidden" id="hdDirectSuperiorId" runat="server" />
    <input type="hidden" id="hdDirectSuperiorName" runat="server" />
    <input type="hidden" id="hdPeriodSummaryData" runat="server" />
    <input type="hidden" id="hdNewRowData" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
  </form>
</body>
</html>
