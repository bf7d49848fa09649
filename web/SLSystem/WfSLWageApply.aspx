<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" EnableEventValidation="false" Inherits="Kingdee.HR_SLWeb.SLSystem.WfSLWageApply" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfSLWageApply</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSubmit" runat="server" />
    <asp:LinkButton id="lbReSubmit" runat="server" />
    <asp:LinkButton id="lbDelEmpApply" runat="server" />
    <input type="text" id="txtSubject" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdSelDelIds" runat="server" />
    <input type="hidden" id="hdUpdateData" runat="server" />
    <input type="hidden" id="hdVersionID" runat="server" />
    <input type="hidden" id="hdSubjectID" runat="server" />
    <input type="hidden" id="hdIsDisplayTotalRow" runat="server" />
    <input type="hidden" id="hdIsSaveRecord" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
