<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RegularExpressionValidator id="revBeginTime" runat="server" ControlToValidate="txtBeginTime" />
    <asp:RegularExpressionValidator id="revEndTime" runat="server" ControlToValidate="txtEndTime" />
    <asp:TextBox id="txtBeginTime" runat="server" />
    <asp:TextBox id="txtEndTime" runat="server" />
    <asp:RequiredFieldValidator id="ActivityCode_RFV" runat="server" ControlToValidate="txtActivityCode" />
    <asp:RequiredFieldValidator id="ActivityPricipal_RFV" runat="server" ControlToValidate="txtPricipal" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="h_planstartdate" runat="server" />
    <kdweb:DatePicker id="dpPlanstartdate" for="h_planstartdate"></kdweb:DatePicker>
    <input type="hidden" id="h_planenddate" runat="server" />
    <kdweb:DatePicker id="dpPlanenddate" for="h_planenddate"></kdweb:DatePicker>
    <input type="hidden" id="hdUnitID" runat="server" />
    <input type="hidden" id="hdApproverID" runat="server" />
    <input type="hidden" id="hdPricipalID" runat="server" />
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtActivityCode" runat="server" />
    <asp:TextBox id="txtSpan" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtPricipal" runat="server" />
    <asp:TextBox id="txtApprover" runat="server" />
    <asp:RequiredFieldValidator id="ActivityName_RFV" runat="server" ControlToValidate="txtActivityName" />
    <asp:TextBox id="txtBelongToDept" runat="server" />
    <asp:RequiredFieldValidator id="belongToDept_RFV" runat="server" ControlToValidate="txtBelongToDept" />
    <asp:TextBox id="txtBudget" runat="server" />
    <asp:RegularExpressionValidator id="Budget_REV" runat="server" ControlToValidate="txtBudget" />
    <asp:RegularExpressionValidator id="Weight_REV" runat="server" ControlToValidate="txtBeginTime" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Panel id="pnSubmit" runat="server" />
    <asp:CheckBoxList id="chkblTrainStyle" runat="server" />
    <asp:CheckBoxList id="chkblExamStyle" runat="server" />
    <script type="text/javascript">
      // 提示框：info.title、info.msg 与出错的项（info.advanced）
      function KDMsgBox(path, type, info) { alert(info.msg + (info.advanced ? "\n" + info.advanced : "")); }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
