<%@ Control Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraiseProcessFormControl" %>
  <asp:Repeater id="dgItemList" runat="server">
    <HeaderTemplate>
      <table border="1"><tr runat="server"><th>目标</th><th>权重</th></tr>
    </HeaderTemplate>
    <ItemTemplate>
      <tr runat="server"><td><%# Eval("Code") %> <%# Eval("Content") %></td><td><%# Eval("Weight") %></td></tr>
    </ItemTemplate>
    <FooterTemplate>
      <tr runat="server"><td>合计</td><td></td></tr>
      <tr runat="server"><td>总分</td><td></td></tr></table>
    </FooterTemplate>
  </asp:Repeater>
  <asp:Label id="labDepartment" runat="server" />
  <asp:Label id="labName" runat="server" />
  <table id="remarkTable" runat="server"><tr><td></td></tr></table>
  <textarea id="remarkControl" runat="server"></textarea>
  <asp:TextBox id="txtAppraiseLevel" runat="server" />
  <asp:DropDownList id="ddlAppLevelList" runat="server" />
  <input type="hidden" id="hdAppraiseLevel" runat="server" />
  <asp:Label id="labAppraiseLevel" runat="server" />
