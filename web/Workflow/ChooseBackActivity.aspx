<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.ChooseBackActivity" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChooseBackActivity</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" OnClientClick="return f_ok();" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FResourceName" />
        <asp:BoundColumn DataField="FActivityDefName" />
        <asp:TemplateColumn><ItemTemplate><input type="radio" name="rdActivity" value="<%# Eval("FActivityDefId") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所选活动交给打开本页的审批表单
      function f_ok() {
        var r = document.querySelector("input[name=rdActivity]:checked");
        if (r) opener.f_setBackActivity(r.value);
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
