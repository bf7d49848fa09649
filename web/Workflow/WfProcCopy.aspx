<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcCopy" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcCopy</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:DropDownList id="ddlServiceList" runat="server" />
    <asp:TextBox id="txtProcessDesc" runat="server" />
    <asp:RadioButtonList id="rblCopyOption" runat="server" />
    生效日期 <input type="hidden" id="hdValidFrom" runat="server" />
    <kdweb:DatePicker id="dpValidFrom" for="hdValidFrom"></kdweb:DatePicker>
    失效日期 <input type="hidden" id="hdValidTo" runat="server" />
    <kdweb:DatePicker id="dpValidTo" for="hdValidTo"></kdweb:DatePicker>
    <input type="hidden" id="hdSourceSrvID" runat="server" />
    <asp:CheckBox id="chkCopyWFDef" runat="server" />
    <asp:CheckBox id="chkCopyWFForm" runat="server" />
    <asp:CheckBox id="chkCopyWFOwner" runat="server" />
    <asp:CheckBox id="chkCopyWFManager" runat="server" />
    <asp:CheckBox id="chkCopyWFMessage" runat="server" />
    <erp:KDErpButton id="btn_Submit" runat="server" />
    <erp:KDErpButton id="btn_Cancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDDatePicker id="validFrom" runat="server" />
    <erp:KDDatePicker id="validTo" runat="server" />
    <script type="text/javascript">
      function f_CopyFinished(id) { window.returnValue = id; window.close(); }
      var boxes = ["chkCopyWFDef", "chkCopyWFForm", "chkCopyWFOwner", "chkCopyWFManager", "chkCopyWFMessage"];
      function option(i) { return document.getElementById("rblCopyOption_" + i); }
      // 全部复制：各项都勾上；选择性复制：由用户勾选
      function f_CopyOptionChanged() { if (option(0).checked) for (var i = 0; i < boxes.length; i++) document.getElementById(boxes[i]).checked = true; }
      // 去掉一项即为选择性复制
      function f_FormCheckChanegd(checked) { if (!checked) option(1).checked = true; }
      // 表单属于源流程的业务（推断）：复制到其他业务时不带表单
      function f_ServiceTypeChanegd(id) {
        if (id.toLowerCase() != document.getElementById("hdSourceSrvID").value.toLowerCase()) { document.getElementById("chkCopyWFForm").checked = false; f_FormCheckChanegd(false); }
      }
      if (option(0)) f_CopyOptionChanged();
    </script>
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
