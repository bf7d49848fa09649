<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.DepartmentConfirm" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DepartmentConfirm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ApplicantName" />
        <asp:BoundColumn DataField="Sex" />
        <asp:BoundColumn DataField="Age" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="cbxSelect" value='<%# DataBinder.Eval(Container.DataItem, "ID") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbHandle" runat="server" />
    <asp:LinkButton id="lbAssignPosition" runat="server" />
    <input type="hidden" id="hdResult" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdSelectPositionID" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <script type="text/javascript">
      // DepartmentConfirmStep2's 确定 hands its result: 1 通过, 0 不通过, or the interview time (yyyy-MM-dd HH:mm) for 通过; the ticked rows' interviews go with it
      function f_handle(result) {
        var ids = [].map.call(document.querySelectorAll('input[name="cbxSelect"]:checked'), function (c) { return c.value; });
        document.getElementById("hdSelectIds").value = ids.join(",");
        document.getElementById("hdResult").value = result;
        setTimeout(function () { __doPostBack("lbHandle", ""); }, 0);
      }
    </script>
    <a href="DepartmentConfirmStep2.aspx" target="_blank">下一步</a>
  </form>
</body>
</html>
