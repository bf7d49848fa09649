<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitInfoList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitInfoList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="ReqNumber" />
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="AnnouceStatus" />
        <asp:BoundColumn DataField="AnnouceDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetAnnouceType(DataBinder.Eval(Container.DataItem, "AnnouceType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="cbxSelect" value='<%# DataBinder.Eval(Container.DataItem, "ID") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <select id="selAnnouceType"><option value="0">内部</option><option value="1">外部</option><option value="2">内部和外部</option><option value="3">关闭</option></select>
    <asp:LinkButton id="lbSubmit" runat="server" Text="发布" OnClientClick="f_collect();" />
    <script type="text/javascript">
      // 发布: the ticked posts and the chosen 发布类型 (3 closes them)
      function f_collect() {
        document.getElementById("hdSelectIds").value = [].map.call(document.querySelectorAll('input[name="cbxSelect"]:checked'), function (c) { return c.value; }).join(",");
        document.getElementById("hdStatus").value = document.getElementById("selAnnouceType").value;
      }
    </script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="RecruitInfo.aspx" target="_blank">内部招聘信息</a>
  </form>
</body>
</html>
