<%@ Page Language="C#" AutoEventWireup="true" Inherits="Kingdee.Erp.Base.Workflow.workflow.WFProxy_F7ProcessContent" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WFProxy_F7ProcessContent</title>
</head>
<body>
  <form id="form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" OnGetDataSource="dgItemList_GetDataSource">
      <Columns>
        <asp:BoundColumn DataField="FProcessID" Visible="false" />
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FCreateDate" />
        <asp:BoundColumn DataField="FDescription" />
        <asp:BoundColumn DataField="UseStatus" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkProcess" value="<%# Eval("FProcessID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgsure" runat="server" OnClientClick="return f_sure();" />
    <erp:KDErpButton id="cancel" runat="server" OnClientClick="top.close(); return false;" />
    <script type="text/javascript">
      // 所选流程交给代理编辑页（hidProcessIds 为 {"process":[{"id":…}]}），由其刷新流程列表
      function f_sure() {
        var list = [], boxes = document.getElementsByName("chkProcess");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) list.push({ id: boxes[i].value });
        var w = top.opener;
        w.document.getElementById("hidProcessIds").value = JSON.stringify({ process: list });
        w.__doPostBack("btnPostBack", "");
        top.close();
        return false;
      }
    </script>
  </form>
</body>
</html>
