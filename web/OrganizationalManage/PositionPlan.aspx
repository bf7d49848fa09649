<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlan" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlan</title>
  <script type="text/javascript">
    // << (lbLeft) puts the employees ticked in the pool list on the post: their keys, "," between them, in hdSelectedEmployeeIDs.
    function f_collect() {
      var ids = [], boxes = document.getElementsByName("cbxEmployee");
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById("hdSelectedEmployeeIDs").value = ids.join(",");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionNumber" runat="server" />
    <asp:ListBox id="lbPositionMember" runat="server" />
    <asp:ImageButton id="imgBtnFilter" runat="server" />
    <asp:LinkButton id="lbLeft" Text="&lt;&lt;" OnClientClick="f_collect();" runat="server" />
    <asp:LinkButton id="lbRight" Text="&gt;&gt;" runat="server" />
    <input type="hidden" id="hdSelectedEmployeeIDs" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="cbxEmployee" value="<%# Eval("EmployeeID") %>" /> <%# Eval("EmployeeName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval("PositionName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval("UnitName") %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlPosition" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:LinkButton id="lbRefreshPosition" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <erp:KDErpButton id="btnView" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
