<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.SetManageUnit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetManageUnit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyFrame1" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbFresh" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:RequiredFieldValidator id="txtDeptNameNotNull" runat="server" ControlToValidate="txtDeptName" />
    <input type="hidden" id="hdSelectedIDs" runat="server" />
    <asp:TextBox id="txtDeptName" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择管理部门</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点"名称~ID~代码~类别"：管理部门的名称与 ID
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnitId").value = n[1]; document.getElementById("txtDeptName").value = n[0]; }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
