<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="RptWorkCourse" runat="server" />
    <asp:Repeater id="RptPrjExperience" runat="server" />
    <asp:Repeater id="RptEduCourse" runat="server" />
    <asp:Repeater id="RptTraining" runat="server" />
    <asp:Repeater id="RptCertificates" runat="server" />
    <asp:Repeater id="RptLanguage" runat="server" />
    <asp:Repeater id="RptITSkills" runat="server" />
    <span id="imgPrint" runat="server"></span>
    <span id="Span1" runat="server"></span>
    <asp:Repeater id="RptAttchInfo" runat="server" />
    <asp:Repeater id="RptFamilyRelation" runat="server" />
    <asp:TextBox id="txtAllInfor" runat="server" />
    <asp:Image id="ImgPhoto" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="ltResumeAccessory" runat="server" />
    <script type="text/javascript">function getResumeAccessory() { open('ApplicantAccessoryEdit.aspx?ApplicantID=<%= ApplicantID %>&TableID=9B262E37-B055-4C74-8665-BA570919B5A9'); }</script>
    <input type="hidden" id="hdConnectionString" runat="server" />
  </form>
</body>
</html>
