<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescriptionSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescriptionSetting</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // The rows carry their key as itemid; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="txtPurpose" runat="server" />
    <asp:TextBox id="txtResp" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" /> <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" /> <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <asp:DataGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </asp:DataGrid>
    <asp:DataGrid id="dgDutyList" runat="server" AutoGenerateColumns="true" />
    <asp:DataGrid id="dgExtraReqList" runat="server" AutoGenerateColumns="true" />
    <asp:Literal id="txtDesc" runat="server" />
    <asp:LinkButton id="btDelSkill" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <asp:LinkButton id="lbaddskill" runat="server" />
    <asp:Literal id="PositionName" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="OrgUnitName" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
    <a href="PositionDescDutyAdd.aspx?Mode=Add&amp;PositionID=<%= Request.QueryString["pdid"] %>" target="_blank">新增职责</a>
    <a href="PositionDescDutyAdd.aspx?Mode=Edit&amp;PositionID=<%= Request.QueryString["pdid"] %>&amp;DutyID=" target="_blank" onclick="go(this)">修改职责</a>
    <a href="PositionDescDutyRef.aspx?Mode=Drop&amp;PositionID=<%= Request.QueryString["pdid"] %>&amp;DutyID=" target="_blank" onclick="go(this)">删除职责</a>
    <a href="PositionDescDutyManage.aspx?PositionID=<%= Request.QueryString["pdid"] %>" target="_blank">复制职责</a>
    <a href="PositionDescAddSkill.aspx?id=<%= Request.QueryString["pdid"] %>" target="_blank">新增技能</a>
    <a href="PositionDescSkillManage.aspx?PositionID=<%= Request.QueryString["pdid"] %>" target="_blank">技能</a>
    <a href="PositionDescExtraReqManage.aspx?PositionID=<%= Request.QueryString["pdid"] %>" target="_blank">任职要求</a>
    <a href="PositionDescExtraReqAdd.aspx?Mode=Add&amp;PositionID=<%= Request.QueryString["pdid"] %>" target="_blank">新增任职要求</a>
    <a href="PositionDescExtraReqAdd.aspx?Mode=Edit&amp;PositionID=<%= Request.QueryString["pdid"] %>&amp;ExtraReqID=" target="_blank" onclick="go(this)">修改任职要求</a>
    <a href="PositionDescExtraReqRef.aspx?Mode=Drop&amp;PositionID=<%= Request.QueryString["pdid"] %>&amp;ExtraReqID=" target="_blank" onclick="go(this)">删除任职要求</a>
    <a href="PositionDescExtraReqOrder.aspx?PositionID=<%= Request.QueryString["pdid"] %>" target="_blank">排序</a>
  </form>
</body>
</html>
