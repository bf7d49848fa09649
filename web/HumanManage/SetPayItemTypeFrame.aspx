<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.SetPayItemTypeFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetPayItemTypeFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmleft" src="PayTypeList.aspx"></iframe>
    <iframe name="frmright" src="SetPayItemType.aspx"></iframe>
  </form>

</body>
</html>
