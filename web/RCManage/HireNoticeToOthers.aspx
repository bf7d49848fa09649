<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HireNoticeToOthers" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HireNoticeToOthers</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ApplicantName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitFullName" />
        <asp:BoundColumn DataField="ToPositionDate" />
        <asp:BoundColumn DataField="Contact" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:ListBox id="hireAssigner" runat="server" SelectionMode="Multiple" />
    <asp:ImageButton id="imgBtnRight" runat="server" />
    <asp:ImageButton id="imgBtnLeft" runat="server" />
    <asp:ListBox id="SelectedAssigner" runat="server" SelectionMode="Multiple" />
    <asp:TextBox id="txtMessBody" runat="server" />
    <asp:ImageButton id="imgBtnDelEmployee" runat="server" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <input type="hidden" id="hdSelectedEmloyee" runat="server" />
    <input type="text" id="txtSelectedEmployees" readonly="readonly" />
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees'); return false;">选择职员</a>
    <script type="text/javascript">
      // The F7 page's employees (EM_ID) go ","-joined, as lbAddEmployee splits them, into hdSelectedEmloyee, their names into the box;
      // lbAddEmployee adds them to the notice's receivers (REC_TRM_Jury, FType 2) and lists those with a user.
      function f_setEmployees(ids, names) {
        document.getElementById("hdSelectedEmloyee").value = ids.join(",");
        document.getElementById("txtSelectedEmployees").value = names.join(",");
        __doPostBack("lbAddEmployee", "");
      }
    </script>
    <input type="hidden" id="hdMessTitle" runat="server" />
    <input type="hidden" id="hdMessBody" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
</body>
</html>
