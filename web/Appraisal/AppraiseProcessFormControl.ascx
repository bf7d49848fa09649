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
  <script type="text/javascript">
    // 总结/评语标题行的箭头：收起或展开其下的评语行
    function f_rowimgclick(img) { [].slice.call(img.closest('table').rows, 1).forEach(function (r) { r.style.display = r.style.display == 'none' ? '' : 'none'; }); return false; }
    // 分数框：进入时选中原分数；只接受数字与小数点
    function point_onfocus(box) { box.select(); return true; }
    function point_onkeypress(box) { var e = window.event, c = e ? (e.charCode || e.keyCode) : 0; return !c || /[0-9.]/.test(String.fromCharCode(c)); }
  </script>
