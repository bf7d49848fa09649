<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesMutliModifyStep1" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesMutliModifyStep1</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 每位职员一行：日期框改变时把所选日期放入该行的隐藏框；合同名称改变时把所选合同的 ID 放入该行的 hdcontract 框。
    // 合同类别改变时重列该类别的合同（f_changecategory）要向服务器取该类别的合同，源码中没有这样的服务页，不定义。
    function Date_Onchange(boxId, hdId) { document.getElementById(hdId).value = document.getElementById(boxId).value; }
    function f_ChangeContract(ddlId, hdId) { document.getElementById(hdId).value = document.getElementById(ddlId).value; }
    // 选择职员：F7 页（employee，本页的权限范围）交回所选职员，ID 以逗号相连放入 hdEmpId，回发后每人一行
    function f_setEmployees(ids) { document.getElementById("hdEmpId").value = ids.join(","); __doPostBack("lbCreate", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees', '<%= RangesCode %>'); return false;">选择职员</a>
    <asp:Table id="mytable" runat="server" />
    <input type="hidden" id="ownerType" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdEmpList" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdSelectedOwnerIDs" runat="server" />
    <input type="hidden" id="InOtherProcess" runat="server" />
    <input type="hidden" id="process_Id" runat="server" />
    <a href="javascript:window.open('ContractOfEmployeesMutliCalculator.aspx')">计算</a>
    <asp:LinkButton id="lbCreate" runat="server" />

    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
