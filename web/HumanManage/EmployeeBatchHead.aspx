<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchHead" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchHead</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="EmployeeBatchProject.aspx" target="frmBatch">批修改方案</a>
    <a href="EmployeeBatchModifySingle.aspx?status=first&IsFromRedeploy=<%= IsFromRedeploy %>" target="frmBatch">单行信息批修改</a>
    <a href="EmployeeBatchModifyMulti.aspx" target="frmBatch">多行信息批修改</a>
    <a href="EmployeeBatchCopy.aspx" target="frmBatch">批量复制</a>
    <a href="EmployeeMultiBatchInsert.aspx" target="frmBatch">批量新增</a>
    <iframe name="frmBatch" src="EmployeeBatchModifySingle.aspx?status=first&IsFromRedeploy=<%= IsFromRedeploy %>"></iframe>

  </form>
</body>
</html>
