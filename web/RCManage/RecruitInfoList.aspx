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
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbSubmit" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="RecruitInfo.aspx" target="_blank">内部招聘信息</a>
  </form>
</body>
</html>
