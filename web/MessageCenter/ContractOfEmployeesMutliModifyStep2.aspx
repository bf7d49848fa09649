<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MessageCenter.ContractOfEmployeesMutliModifyStep2" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesMutliModifyStep2</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 每位职员一行：日期框改变时把所选日期放入该行的隐藏框；合同名称改变时把所选合同的 ID 放入该行的 hdcontract 框。
    // 合同类别改变时重列该类别的合同（f_changecategory）要向服务器取该类别的合同，源码中没有这样的服务页，不定义。
    function Date_Onchange(boxId, hdId) { document.getElementById(hdId).value = document.getElementById(boxId).value; }
    function f_ChangeContract(ddlId, hdId) { document.getElementById(hdId).value = document.getElementById(ddlId).value; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="oTable" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdOldSerialNos" runat="server" />
  </form>
</body>
</html>
