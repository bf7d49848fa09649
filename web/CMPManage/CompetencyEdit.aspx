<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyEdit</title>
  <script type="text/javascript">
    function f_set(id, v) { document.getElementById(id).value = v; }
    // OrgUnitTree's 确定 hands the chosen unit as "name~id~…": the related class's unit (txtUnit, hdUnitId).
    function f_setUnit(node) { var n = node.split("~"); f_set("txtUnit", n[0]); f_set("hdUnitId", n[1]); }
    // ClassTypeTree (培训课程类别) hands the chosen class type: its id and name (txtTrainClassType, hdTypeIds).
    function f_setClassType(id, name) { f_set("hdTypeIds", id); f_set("txtTrainClassType", name); }
  </script>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:TextBox id="txtTrainClassName" runat="server" />
    <asp:TextBox id="txtTrainClassCode" runat="server" />
    <asp:TextBox id="txtTrainClassType" runat="server" />
    <a href="javascript:void window.open('../TRManage/ClassTypeTree.aspx')">选择课程类别</a>
    <asp:TextBox id="txtUnit" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <asp:DropDownList id="ddlIsPublic" runat="server" />
    <input type="hidden" id="hdTypeIds" runat="server" />
    <asp:CheckBox id="cbxShowClass" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <asp:CheckBox id="cbxShowMatchScheme" runat="server" />
    <input type="hidden" id="hdMatchRules" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" value="00000000-0000-0000-0000-000000000000" /><%-- 培训类别: none chosen, as TrainClassEdit keeps it (推断); its code list has no picker in the tree --%>
  </form>
</body>
</html>
