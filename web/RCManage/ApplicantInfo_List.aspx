<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantInfo_List" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo_List</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="tablelist" runat="server" />
    <asp:Repeater id="tablelist1" runat="server" />
    <a href="ApplicantAdd.aspx?ApplicantID=<%= m_apid %>" target="frminfo">基本信息</a>
    <a href="ApplicantBase_Info.aspx?apid=<%= m_apid %>" target="frminfo">应聘信息</a>
    <a href="ApplicantJobWillEdit.aspx?ApplicantID=<%= m_apid %>" target="frminfo">求职意向</a>
    <a href="ApplicantAccessoryEdit.aspx?ApplicantID=<%= m_apid %>" target="frminfo">附件</a>
    <a href="ApplicantInfo_AllInfor.aspx?ApplicantID=<%= m_apid %>" target="frminfo">全部信息</a>
    <a href="ApplicantInfo.aspx?ApplicantID=<%= m_apid %>" target="_blank">简历</a>
  </form>
</body>
</html>
