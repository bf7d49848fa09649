<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WfProxyEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProxyEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager id="scriptManager" runat="server" />
    <asp:Button id="btnPostBack" runat="server" OnClick="btnPostBack_Click" />
    <asp:Button id="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <input type="hidden" id="hidProcessIds" runat="server" />
    <a href="#" onclick="window.open('WFProxy_DefProcessList.aspx'); return false;">选择流程</a>
    被代理人 <input type="text" id="txtPrincipal" runat="server" readonly="readonly" />
    <img id="imgSearchPrincipalEmployee" runat="server" src="../images/lookup.gif" alt="选择被代理人" />
    <input type="hidden" id="hidPrincipalEmployee" runat="server" />
    代理人 <input type="text" id="txtAgentEmployee" runat="server" readonly="readonly" />
    <img id="imgSearchAgentEmployee" src="../images/lookup.gif" alt="选择代理人" onclick="f_selectEmployeeAgent(txtAgentEmployee, hidAgentEmployee);" />
    <input type="hidden" id="hidAgentEmployee" runat="server" />
    <script type="text/javascript">
      // 员工 F7（单选）：被代理人在 PrincipalRangesCode 内选，代理人在 AgentRangesCode 内选；交回的 ID 放入隐藏框，姓名放入名称框
      var f7NameBox, f7IdBox;
      function f_selectEmployee(nameBox, idBox, range) { f7NameBox = nameBox; f7IdBox = idBox; F7Open("employee", false, "f_setEmployee", range); }
      function f_selectEmployeePrincipal(nameBox, idBox) { f_selectEmployee(nameBox, idBox, "<%= PrincipalRangesCode %>"); }
      function f_selectEmployeeAgent(nameBox, idBox) { f_selectEmployee(nameBox, idBox, "<%= AgentRangesCode %>"); }
      function f_setEmployee(ids, names) { f7IdBox.value = ids[0]; f7NameBox.value = names[0]; }
    </script>
    生效日期 <input type="hidden" id="hidStartDate" runat="server" />
    <kdweb:DatePicker id="dpStartDate" for="hidStartDate"></kdweb:DatePicker>
    失效日期 <input type="hidden" id="hidEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hidEndDate"></kdweb:DatePicker>
    <textarea id="txtNote" runat="server"></textarea>
    <asp:UpdatePanel id="gridPanel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" OnGetDataSource="dgItemList_GetDataSource">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="Status" />
        <asp:BoundColumn DataField="UseStatus" />
        <asp:BoundColumn DataField="FDescription" />
        <asp:BoundColumn DataField="FCreateDate" />
        <asp:BoundColumn DataField="FValidFrom" />
        <asp:BoundColumn DataField="FValidTo" />
      </Columns>
    </kd:KDGrid>
    <asp:UpdatePanel id="UpdatePanel1" runat="server" />
    <input type="hidden" id="hidProxyId" runat="server" />
    <script type="text/javascript">
      // 信息框：显示标题、信息及其详细内容，确定后返回 'ok!'（询问时由用户确认）
      function KDMsgBox(path, type, info) {
        var text = info.title + "\n" + info.msg + (info.advanced ? "\n" + info.advanced : "");
        if (type == "question") return confirm(text) ? "ok!" : "cancel";
        alert(text);
        return "ok!";
      }
    </script>
  </form>
</body>
</html>
