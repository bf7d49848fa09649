<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.PayTypeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PayTypeList</title>
  <script type="text/javascript">
    // 选择工资类别：记下它（kdPaTypeClsID），右框列出它的工资项目
    function f_choose(id, name) {
      document.cookie = "kdPaTypeClsID=" + id + "; path=/";
      var f = parent.frames["frmright"];
      f.document.getElementById("hdClsId").value = id;
      f.document.getElementById("hdClsName").value = name;
      f.__doPostBack("lbFlush", "");
    }
  </script>

</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtCode" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="javascript:f_choose('<%# Eval("FClsID") %>', '<%# Eval("FClsName") %>')"><%# Eval("FClsName") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="FYear" />
        <asp:BoundColumn DataField="FPeriod" />
        <asp:BoundColumn DataField="FPutNo" />
        <asp:BoundColumn DataField="FMulti" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
