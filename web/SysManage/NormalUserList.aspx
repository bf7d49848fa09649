<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.NormalUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NormalUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Account" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><asp:Label id="lblIsStop" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FullUnitName" />
        <asp:BoundColumn DataField="FullPositionName" />
        <asp:TemplateColumn><ItemTemplate>
          <input type="checkbox" name="chkUser" value="<%# Eval("ID") %>" />
          <a href="UserModify.aspx?UserIDs=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="UserDelete.aspx?DeleteUsersID=<%# Eval("ID") %>&amp;UserType=common" target="_blank">删除</a>
          <a href="UserChangePassword.aspx?UserID=<%# Eval("ID") %>" target="_blank">修改密码</a>
          <a href="PositionFunctionList.aspx?userid=<%# Eval("ID") %>" target="_blank">功能权限</a>
          <a href="PersonalDataRightList.aspx?userid=<%# Eval("ID") %>" target="_blank">数据权限</a>
          <a href="ShowRightByUsers.aspx?UsersID=<%# Eval("ID") %>" target="_blank">权限查看</a>
          <a href="AssociateEmployeeManager.aspx?uids=<%# Eval("ID") %>" target="_blank">关联职员</a>
          <a href="ReflectK3User.aspx?UserIDs=<%# Eval("ID") %>" target="_blank">设为K3用户</a>
          <a href="ReflectSSOUser.aspx?UserID=<%# Eval("ID") %>" target="_blank">绑定SSO用户</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="hdSelect" runat="server" />
    <input type="hidden" id="hdWhere" runat="server" />
    <input type="hidden" id="hdWhereAdvance" runat="server" />
    <input type="hidden" id="hdSort" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <asp:LinkButton id="lbtnAutoGenPWD" runat="server" Text="自动生成密码" OnClientClick="f_selected()" />
    <a href="UserModify.aspx?isNew=true" target="_blank">新增</a>
    <a href="#" onclick="window.open('UserSearch.aspx'); return false;">查找</a>
    <a href="#" onclick="f_post('SSOReflect.aspx'); return false;">SSO绑定</a>
    <a href="#" onclick="f_post('SSOCancel.aspx'); return false;">取消SSO绑定</a>
    <script type="text/javascript">
      // 所选用户的 ID，以逗号分隔
      function f_selected() {
        var ids = [];
        var boxes = document.getElementsByName("chkUser");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById("hdSelectedIds").value = ids.join(",");
        return ids.join(",");
      }
      // 以 hdParam 把所选用户提交给对话框
      function f_post(url) {
        var f = document.createElement("form");
        f.method = "post"; f.action = url; f.target = "_blank";
        var h = document.createElement("input");
        h.type = "hidden"; h.name = "hdParam"; h.value = f_selected();
        f.appendChild(h); document.body.appendChild(f); f.submit();
      }
    </script>
  </form>
</body>
</html>
