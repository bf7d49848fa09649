<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewMember_List" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewMember_List</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Label id="lblControl" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbBackUp" runat="server" />
    <asp:LinkButton id="lbPass" runat="server" />
    <asp:LinkButton id="lbSelectPerson" runat="server" />
    <asp:LinkButton id="lbconvert2begin" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:DropDownList id="drdApplicantType" runat="server" />
    <input type="hidden" id="htype" runat="server" />
  </form>
</body>
</html>
