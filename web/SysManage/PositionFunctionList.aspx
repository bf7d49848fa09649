<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PositionFunctionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionFunctionList</title>
  <script type="text/javascript">
    // 设置范围: the unit chosen in OrgUnitTree ("name~id~code") becomes a range of each ticked right (hdRightID and
    // hdMemberList, "," between keys), saved at once (lbAddMember).
    function f_setUnit(node) {
      var ids = [], boxes = document.getElementsByName("cbxRight");
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      if (!ids.length) return;
      document.getElementById("hdRightID").value = ids.join(",");
      document.getElementById("hdMemberList").value = node.split("~")[1];
      __doPostBack("lbAddMember", "");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="cbxRight" value="<%# Eval("ID") %>" /> <%# Eval("name") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate>
          <a href="PositionRangeView.aspx?Type=0&amp;PositionID=<%# m_positionID %>&amp;RightID=<%# Eval("ID") %>" target="_blank">范围</a>
          <a href="PositionFunctionDrop.aspx?PositionID=<%# m_positionID %>&amp;DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">设置范围</a>
    <asp:LinkButton id="lbAddMember" runat="server" />
    <input type="hidden" id="hdMemberList" runat="server" />
    <input type="hidden" id="hdRightID" runat="server" />
    <input type="hidden" id="hdShowEmpInputButton" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtEmName" runat="server" />
    <asp:DropDownList id="ddlPosition" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <a href="PermissionTree.aspx?Type=2&amp;OwnerId=<%= m_positionID %>&amp;userid=<%= Request["userid"] %>" target="_blank">授权</a>
  </form>
</body>
</html>
