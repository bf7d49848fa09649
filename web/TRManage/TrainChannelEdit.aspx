<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainChannelEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainChannelEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCost" runat="server" />
    <asp:TextBox id="txtProvince" runat="server" />
    <asp:TextBox id="txtCity" runat="server" />
    <asp:TextBox id="txtContactWay" runat="server" />
    <asp:DropDownList id="ddlType" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" OnClientClick="f_spreadXml();" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:RegularExpressionValidator id="revCost" runat="server" ControlToValidate="txtCost" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <input type="hidden" id="hdSpreadXml" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript">
      // 保存前把讲师表格各行的 ID 以 <DATA><ROWGROUP><ROW><CELL value='ID' …/></ROW>…</ROWGROUP></DATA> 交给 hdSpreadXml
      function f_spreadXml() {
        var xml = "<DATA><ROWGROUP>", ids = document.querySelectorAll("#KDSpread1 td[field=ID]");
        for (var i = 0; i < ids.length; i++) xml += "<ROW><CELL text='' value='" + ids[i].textContent.trim() + "' tag=''></CELL></ROW>";
        document.getElementById("hdSpreadXml").value = xml + "</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
      }
    </script>
  </form>
</body>
</html>
