<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseSendAppraise" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseSendAppraise</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:ImageButton id="imgBtnDelEmployee" runat="server" />
    <asp:ImageButton id="imgBtnLeft" runat="server" />
    <asp:ImageButton id="imgBtnRight" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ApplicantName" />
        <asp:BoundColumn DataField="MainDiploma" />
        <asp:BoundColumn DataField="Ages" />
        <asp:BoundColumn DataField="Sex" />
        <asp:BoundColumn DataField="UnitFullName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="PhaseTypeName" />
      </Columns>
    </kd:KDGrid>
    <asp:ListBox id="lbxJury" runat="server" SelectionMode="Multiple" />
    <asp:ListBox id="lbxSelectedJury" runat="server" SelectionMode="Multiple" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSelectedEmloyee" runat="server" />
    <input type="text" id="txtSelectedEmployees" readonly="readonly" />
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees'); return false;">选择职员</a>
    <script type="text/javascript">
      // The F7 page's employees (EM_ID) go ","-joined, as lbAddEmployee splits them, into hdSelectedEmloyee, their names into the box;
      // lbAddEmployee adds them to the evaluators (REC_TRM_Jury, FType 1).
      function f_setEmployees(ids, names) {
        document.getElementById("hdSelectedEmloyee").value = ids.join(",");
        document.getElementById("txtSelectedEmployees").value = names.join(",");
        __doPostBack("lbAddEmployee", "");
      }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:CheckBox id="cbxIsPub" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
  </form>
</body>
</html>
