<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.WebSalaryTargetInfo" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WebSalaryTargetInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnSure" runat="server" OnClientClick="__doPostBack('lbSave', ''); return false;" />
    <erp:KDErpButton id="btn_close_1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SchemaName" />
        <asp:BoundColumn DataField="Org_Unit" />
        <asp:BoundColumn DataField="InPositionType" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkSchema" value="<%# Eval("SchemaID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlweek" runat="server" />
    <asp:DropDownList id="ddlWhichDay" runat="server" />
    <asp:TextBox id="txtTargetNumber" runat="server" />
    <asp:TextBox id="txtTargetType" runat="server" />
    <asp:TextBox id="txtTargetName" runat="server" />
    <asp:TextBox id="SysOrderNum" runat="server" />
    <asp:TextBox id="ReportName" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:DropDownList id="ddl_hour" runat="server" />
    <asp:DropDownList id="ddl_Minu" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbReCalculate" runat="server" />
    <input type="hidden" id="m_dictReturn" runat="server" />
    <asp:RadioButton id="SysDefaultTargetY" runat="server" GroupName="IsDefault" />
    <asp:RadioButton id="SysDefaultTargetN" runat="server" GroupName="IsDefault" />
    <asp:RadioButton id="TimeRecalculation" runat="server" GroupName="ReCalculateType" />
    <asp:RadioButton id="HandRecalculation" runat="server" GroupName="ReCalculateType" />
    <asp:RadioButton id="rbn_day" runat="server" GroupName="ExecuteType" />
    <asp:RadioButton id="rbn_week" runat="server" GroupName="ExecuteType" />
    <asp:RadioButton id="rbn_month" runat="server" GroupName="ExecuteType" />
    <asp:DropDownList id="ddlDataSaveRule" runat="server" />
    <input type="hidden" id="txtDeletedParameterSchemaIDs" runat="server" />
    <input type="hidden" id="txtSerialCode" runat="server" />
    <input type="hidden" id="blnSerialCodeChanged" runat="server" />
    <asp:LinkButton id="lbDeleteSchema" runat="server" Text="删除参数方案" OnClientClick="var ids = f_checked('chkSchema'); if (ids == '') return false; document.getElementById('txtDeletedParameterSchemaIDs').value = ids;" />
    <script type="text/javascript">
      // 勾选的参数方案（SchemaID）以逗号连接
      function f_checked(name) { var ids = [], boxes = document.getElementsByName(name); for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value); return ids.join(","); }
    </script>
    <a href="WebSalaryAddParamSetting.aspx?Target_ID=<%= Target_ID %>&amp;targetName=<%: txtTargetName.Text %>" target="_blank">增加参数方案</a>
  </form>
</body>
</html>
