<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EventLogFilterOption" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EventLogFilterOption</title>
</head>
<body>
  <form id="Form1" runat="server">
    用户 <input type="text" id="txtUser" />
    最多 <input type="text" id="txtMaxReturn" value="500" />
    日期从 <input type="text" id="txtFrom" /> 到 <input type="text" id="txtTo" />
    来源 <input type="text" id="txtSource" />
    <input type="checkbox" name="chkType" value="1" checked="checked" />错误
    <input type="checkbox" name="chkType" value="2" checked="checked" />警告
    <input type="checkbox" name="chkType" value="4" checked="checked" />信息
    <input type="checkbox" name="chkType" value="8" checked="checked" />成功审计
    <input type="checkbox" name="chkType" value="16" checked="checked" />失败审计
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="return f_sure();" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 日志列表按 SearchOption（用户;最多条数;日期从;日期到;来源;类型）过滤
      function f_sure() {
        var types = [];
        var boxes = document.getElementsByName("chkType");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) types.push(boxes[i].value);
        var v = function (id) { return document.getElementById(id).value; };
        var option = [v("txtUser"), v("txtMaxReturn"), v("txtFrom"), v("txtTo"), v("txtSource"), types.join(",")].join(";");
        opener.location.href = "LogList.aspx?ID=<%= m_type %>&SearchOption=" + encodeURIComponent(option);
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
