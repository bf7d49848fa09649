<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <table>
      <tr><td>姓名</td><td><%: ApplicantName %></td></tr>
      <tr><td>性别</td><td><%: Sex %></td></tr>
      <tr><td>出生日期</td><td><%: Birthday %></td></tr>
      <tr><td>户籍所在地</td><td><%: HomePlace %></td></tr>
      <tr><td>工作年限</td><td><%: WorkPeriod %></td></tr>
      <tr><td>户口性质</td><td><%: Census %></td></tr>
      <tr><td>目前年薪</td><td><%: CurrentYearlySalary %></td></tr>
      <tr><td>币种</td><td><%: CurrencyType %></td></tr>
      <tr><td>联系地址</td><td><%: ContactAddress %></td></tr>
      <tr><td>邮政编码</td><td><%: PostalCode %></td></tr>
      <tr><td>E-mail</td><td><%: Email %></td></tr>
      <tr><td>家庭电话</td><td><%: HomeTel %></td></tr>
      <tr><td>手机</td><td><%: Mobile %></td></tr>
      <tr><td>办公电话</td><td><%: OfficeTel %></td></tr>
      <tr><td>寻呼机</td><td><%: Pager %></td></tr>
      <tr><td>个人主页</td><td><%: HomePage %></td></tr>
      <tr><td>离职期限</td><td><%: DimissionTimeSpan %></td></tr>
      <tr><td>基本年薪</td><td><%: BaseYearlySalary %></td></tr>
      <tr><td>年津贴</td><td><%: YearlyAllowance %></td></tr>
      <tr><td>年奖金</td><td><%: YearlyBonus %></td></tr>
      <tr><td>股票期权</td><td><%: StockInfo %></td></tr>
      <tr><td>自我介绍</td><td><%: SelfRemark %></td></tr>
      <tr><td>希望工作性质</td><td><%: WorkKind %></td></tr>
      <tr><td>感兴趣行业</td><td><%: WillTrade %></td></tr>
      <tr><td>希望工作地区</td><td><%: WorkPlace %></td></tr>
      <tr><td>月薪要求</td><td><%: MonthSalary %></td></tr>
      <tr><td>应聘职能</td><td><%: Function %></td></tr>
      <tr><td>感兴趣公司性质</td><td><%: CompanyKind %></td></tr>
      <tr><td>面试评语</td><td><%: InterviewRemark %></td></tr>
      <tr><td>评语</td><td><%: FinalRemark %></td></tr>
      <tr><td>简历内容</td><td><%: ResumeRemark %></td></tr>
      <tr><td>求职日期</td><td><%: txtFApplyDate %></td></tr>
      <tr><td>身高</td><td><%: txtFStature %></td></tr>
      <tr><td>体重</td><td><%: txtFWeight %></td></tr>
      <tr><td>现住处</td><td><%: txtFNowAbode %></td></tr>
      <tr><td>食宿</td><td><%: txtFFoodTypeID %></td></tr>
      <tr><td>户口所在地</td><td><%: txtFFilePlace %></td></tr>
      <tr><td>申报职称</td><td><%: txtJobTitle %></td></tr>
      <tr><td>申报职称获得时间</td><td><%: txtFGetCPTime %></td></tr>
      <tr><td>推荐人</td><td><%: txtRecommender %></td></tr>
      <tr><td>推荐人公司</td><td><%: txtFRecommenderPlace %></td></tr>
      <tr><td>推荐人关系</td><td><%: txtFRecommenderRelation %></td></tr>
      <tr><td>推荐人电话</td><td><%: txtFRecommenderPhone %></td></tr>
      <tr><td>辞职原因</td><td><%: txtFApplyReason %></td></tr>
      <tr><td>自我评价</td><td><%: txtFMerit %></td></tr>
      <tr><td>业余爱好</td><td><%: txtFHobby %></td></tr>
    </table>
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
