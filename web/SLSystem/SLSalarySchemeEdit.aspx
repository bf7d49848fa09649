<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalarySchemeEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalarySchemeEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <input type="hidden" id="hdCompanyID" runat="server" />
    <input type="hidden" id="hdDateFrom" runat="server" />
    <input type="hidden" id="hdDateTo" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:CheckBox id="chkIsShow" runat="server" />
    <input type="hidden" id="hdSchemeID" runat="server" />
    <kd:KDGrid id="dgSuit" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FObjectName" />
        <asp:BoundColumn DataField="FUnitFullName" />
        <asp:BoundColumn DataField="FObjectType" />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgAuth" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FObjectName" />
        <asp:BoundColumn DataField="FUnitFullName" />
        <asp:BoundColumn DataField="FObjectType" />
      </Columns>
    </kd:KDGrid>
    <table><tr><td id="tab1" runat="server"></td></tr></table>
    <table><tr><td id="tab2" runat="server"></td></tr></table>
    <table><tr><td id="tab3" runat="server"></td></tr></table>
    <table><tr><td id="tab4" runat="server"></td></tr></table>
    <table><tr><td id="tab5" runat="server"></td></tr></table>
    <script>function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }</script>
    适用对象 <select id="objtype"><option value="0">职员</option><option value="1">职位</option><option value="2">组织单元</option></select> <input id="objids" /> <input id="objnames" />
    <a href="#" onclick="alert(post('SLVersionDataDispose.aspx', '&lt;Root&gt;&lt;OpeType&gt;AddSchemeObject&lt;/OpeType&gt;&lt;IDS&gt;' + objids.value + '&lt;/IDS&gt;&lt;Names&gt;' + objnames.value + '&lt;/Names&gt;&lt;BusinessType&gt;1&lt;/BusinessType&gt;&lt;ObjectType&gt;' + objtype.value + '&lt;/ObjectType&gt;&lt;SchemeID&gt;' + hdSchemeID.value + '&lt;/SchemeID&gt;&lt;/Root&gt;')); location.reload()">增加适用对象</a>
    <a href="SLPointStandardFrameset.aspx?schemeID=<%= SchemeID %>">薪酬标准</a>
  </form>
</body>
</html>
