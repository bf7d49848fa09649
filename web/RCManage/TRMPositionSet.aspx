<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPositionSet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPositionSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ApplicantName" />
        <asp:BoundColumn DataField="MainDiploma" />
        <asp:BoundColumn DataField="Ages" />
        <asp:BoundColumn DataField="Sex" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddlPhaseType" runat="server" />
    <asp:RequiredFieldValidator id="rfv" runat="server" ControlToValidate="txtPosition" />
    <asp:TextBox id="txtPosition" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <a href="#" onclick="window.open('../OrganizationalManage/PositionTree.aspx'); return false;">选择职位</a>
    <script type="text/javascript">
      // The position tree's 确定 hands "Position,name,id"
      function f_setPosition(id, name) {
        document.getElementById("hdPositionId").value = id;
        document.getElementById("txtPosition").value = name;
      }
    </script>
  </form>
</body>
</html>
