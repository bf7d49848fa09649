<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HRPlanEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HRPlanEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="AppName" runat="server" />
    <asp:TextBox id="planunitname" runat="server" />
    <img id="LookUp" runat="server" />
    <asp:RequiredFieldValidator id="AppName_RFV" runat="server" ControlToValidate="AppName" />
    <asp:RequiredFieldValidator id="PlanDept_RFV" runat="server" ControlToValidate="planunitname" />
    <asp:TextBox id="Remark" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Label id="status" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="AppDeptID" runat="server" />
    <input type="hidden" id="h_reminddate" runat="server" />
    <kdweb:DatePicker id="dpReminddate" for="h_reminddate"></kdweb:DatePicker>
    <input type="hidden" id="unitid" runat="server" />
    <input type="hidden" id="unitname" runat="server" />
  </form>
</body>
</html>
