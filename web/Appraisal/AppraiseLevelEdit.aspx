<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraiseLevelEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraiseLevelEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <input type="hidden" id="hdAPGatherId" runat="server" />
    <input type="hidden" id="hdAppraiseLevel" runat="server" />
    <input type="hidden" id="hdAppraiseLevelId" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:DropDownList id="ddlSortItem" runat="server" />
    <asp:DropDownList id="ddlSortFlag" runat="server" />
  </form>
</body>
</html>
