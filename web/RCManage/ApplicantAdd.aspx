<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantAdd</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="continus_add" runat="server" />
    <asp:RegularExpressionValidator id="Regularexpressionvalidator2" runat="server" ControlToValidate="Age" />
    <asp:RegularExpressionValidator id="Regularexpressionvalidator1" runat="server" ControlToValidate="IdcardCode" />
    <asp:TextBox id="Name" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Name" />
    <asp:TextBox id="IdcardCode" runat="server" />
    <asp:TextBox id="PassportID" runat="server" />
    <asp:TextBox id="ForiginName" runat="server" />
    <asp:TextBox id="Age" runat="server" />
    <asp:TextBox id="JobTitle" runat="server" />
    <asp:TextBox id="CompanyTel" runat="server" />
    <asp:TextBox id="HomeTel" runat="server" />
    <asp:TextBox id="txtrecommender" runat="server" />
    <asp:TextBox id="txtnumber" runat="server" />
    <asp:Image id="ImgPhoto" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator6" runat="server" ControlToValidate="Tel" />
    <asp:TextBox id="Tel" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="Email" />
    <asp:TextBox id="Address" runat="server" />
    <asp:TextBox id="Email" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator5" runat="server" ControlToValidate="Email" />
    <input type="hidden" id="Birthday" runat="server" />
    <kdweb:DatePicker id="dpBirthday" for="Birthday"></kdweb:DatePicker>
    <asp:ImageButton id="btnOK" runat="server" />
    <span id="intit" runat="server"></span>
    <asp:ImageButton id="btnCancle" runat="server" />
    <input type="hidden" id="isInterViewer" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="SexDr" runat="server" />
    <asp:DropDownList id="NationalityDr" runat="server" />
    <asp:DropDownList id="HukouDr" runat="server" />
    <asp:DropDownList id="MarrayDr" runat="server" />
    <asp:DropDownList id="HealthDr" runat="server" />
    <asp:DropDownList id="YearsalaryDr" runat="server" />
    <asp:DropDownList id="WorktimeDr" runat="server" />
    <asp:DropDownList id="HomeplaceDr" runat="server" />
    <asp:DropDownList id="applytypeDrp" AutoPostBack="true" runat="server" />
    <asp:DropDownList id="phaseDrp" runat="server" />
    <asp:DropDownList id="drpTradeSimilarity" runat="server" />
    <asp:DropDownList id="drpPositionSimilarity" runat="server" />
    <asp:DropDownList id="MinZu" runat="server" />
    <asp:RadioButton id="addother" runat="server" />
    <asp:RadioButton id="continuadd" runat="server" />
    <img id="lookup" runat="server" alt="应聘职位" onclick="window.open('../OrganizationalManage/PositionTree.aspx')" />
    <script type="text/javascript">
      // The position tree's 确定 hands its node "Position,name,id": one more post applied for, with no activity, applied today
      function f_setPosition(id, name) {
        var ids = document.getElementById("selectedposids"), d = new Date();
        if (("," + ids.value + ",").indexOf("," + id + ",") >= 0) return;
        function add(f, v) { f = document.getElementById(f); f.value = f.value ? f.value + "," + v : v; }
        add("selectedposids", id); add("activityids", "no"); add("delflags", "1");
        add("applydates", d.getFullYear() + "-" + (d.getMonth() + 1) + "-" + d.getDate()); add("txtPosition", name);
      }
    </script>
    <input type="hidden" id="selectedposids" runat="server" />
    <input type="hidden" id="activityids" runat="server" />
    <input type="hidden" id="applydates" runat="server" />
    <input type="hidden" id="otherpositionids" runat="server" />
    <input type="hidden" id="originposnames" runat="server" />
    <input type="hidden" id="applydate" runat="server" />
    <input type="hidden" id="delflags" runat="server" />
    <input type="hidden" id="hjobtitle" runat="server" />
    <input type="hidden" id="hchannelid" runat="server" />
    <asp:TextBox id="txtchannel" runat="server" />
    <asp:TextBox id="txtremark1" runat="server" />
    <asp:Label id="Status" runat="server" />
    <asp:TextBox id="PastName" runat="server" />
    <asp:TextBox id="JiGuan" runat="server" />
    <asp:TextBox id="ChuShengdi" runat="server" />
    <asp:TextBox id="PostCode" runat="server" />
    <asp:DropDownList id="Zhengzi" runat="server" />
    <asp:DropDownList id="JiaTingChusheng" runat="server" />
    <asp:DropDownList id="Chengfen" runat="server" />
    <asp:DropDownList id="drpbloodtype" runat="server" />
    <asp:DropDownList id="drpremark2" runat="server" />
    <asp:TextBox id="Ziyeleibie" runat="server" />
    <asp:TextBox id="ContinuWorkTime" runat="server" />
    <asp:TextBox id="CurrentTrade" runat="server" />
    <input type="hidden" id="hdBeginWorkTime" runat="server" />
    <kdweb:DatePicker id="dpBeginWorkTime" for="hdBeginWorkTime"></kdweb:DatePicker>
    <asp:TextBox id="txtrecommenderphone" runat="server" />
    <asp:TextBox id="txtrecommenderplace" runat="server" />
    <asp:TextBox id="txtrecommenderrelation" runat="server" />
    <asp:TextBox id="txtFNowAbode" runat="server" />
    <input type="hidden" id="hdBDDate" runat="server" />
    <kdweb:DatePicker id="dpBDDate" for="hdBDDate"></kdweb:DatePicker>
    <asp:TextBox id="txtFWeight" runat="server" />
    <asp:TextBox id="txtFStature" runat="server" />
    <asp:TextBox id="txtFFilePlace" runat="server" />
    <asp:TextBox id="txtFApplyReason" runat="server" />
    <asp:TextBox id="txtFMerit" runat="server" />
    <asp:TextBox id="txtFHobby" runat="server" />
    <input type="hidden" id="hdFGetCPTime" runat="server" />
    <kdweb:DatePicker id="dpFGetCPTime" for="hdFGetCPTime"></kdweb:DatePicker>
    <asp:TextBox id="txtFOtherApplyPos" runat="server" />
    <asp:DropDownList id="FFoodTypeDr" runat="server" />
    <asp:CheckBox id="FPledge" runat="server" />
    <input type="hidden" id="hdFApplyDate" runat="server" />
    <kdweb:DatePicker id="dpFApplyDate" for="hdFApplyDate"></kdweb:DatePicker>
    <asp:RegularExpressionValidator id="Validator1" runat="server" ControlToValidate="CompanyTel" />
    <asp:RegularExpressionValidator id="Validator2" runat="server" ControlToValidate="HomeTel" />
    <asp:Label id="lblEnglishName" runat="server" />
    <asp:Label id="lblPastName" runat="server" />
    <asp:Label id="lblAppNumber" runat="server" />
    <asp:Label id="lblOtherWork" runat="server" />
    <asp:Label id="lblAppChannel" runat="server" />
    <asp:Label id="lblRecommender" runat="server" />
    <asp:Label id="lblRecommenderRelation" runat="server" />
    <asp:Label id="lblRecommenderPhone" runat="server" />
    <asp:Label id="lblRecommenderPlace" runat="server" />
    <asp:Label id="lblCardCode" runat="server" />
    <asp:Label id="lblPassport" runat="server" />
    <asp:Label id="lblBirthday" runat="server" />
    <asp:Label id="lblAge" runat="server" />
    <asp:Label id="lblSex" runat="server" />
    <asp:Label id="lblWeight" runat="server" />
    <asp:Label id="lblHeight" runat="server" />
    <asp:Label id="lblBloodType" runat="server" />
    <asp:Label id="lblMoblie" runat="server" />
    <asp:Label id="lblOfficeTel" runat="server" />
    <asp:Label id="lblHomeTel" runat="server" />
    <asp:Label id="lblAddress" runat="server" />
    <asp:Label id="lblEmail" runat="server" />
    <asp:Label id="lblNation" runat="server" />
    <asp:Label id="lblHuKou" runat="server" />
    <asp:Label id="lblFoodType" runat="server" />
    <asp:Label id="lblMarray" runat="server" />
    <asp:Label id="lblHealth" runat="server" />
    <asp:Label id="lblYearSalary" runat="server" />
    <asp:Label id="lblWorkTime" runat="server" />
    <asp:Label id="lblHomePlace" runat="server" />
    <asp:Label id="lblHomePlaceDetail" runat="server" />
    <asp:Label id="lblJiGuan" runat="server" />
    <asp:Label id="lblChuShengDi" runat="server" />
    <asp:Label id="lblPostCode" runat="server" />
    <asp:Label id="lblMiZhu" runat="server" />
    <asp:Label id="lblZhengZhi" runat="server" />
    <asp:Label id="lblHomeBirth" runat="server" />
    <asp:Label id="lblChengFen" runat="server" />
    <asp:Label id="lblBeginWorkTime" runat="server" />
    <asp:Label id="lblContiueWorkTime" runat="server" />
    <asp:Label id="lblDocPlace" runat="server" />
    <asp:Label id="lblBaoDaoDate" runat="server" />
    <asp:Label id="lblProfTitle" runat="server" />
    <asp:Label id="lblGetTitleTime" runat="server" />
    <asp:Label id="lblOldJobType" runat="server" />
    <asp:Label id="lblNowJobType" runat="server" />
    <asp:Label id="lblTradeSimilarity" runat="server" />
    <asp:Label id="lblPositionSimilarity" runat="server" />
    <asp:Label id="lblApplyReason" runat="server" />
    <asp:Label id="lblMerit" runat="server" />
    <asp:Label id="lblHobby" runat="server" />
    <asp:Label id="lblMark1" runat="server" />
    <asp:Label id="lblMark2" runat="server" />
    <asp:Label id="lblApplyDate" runat="server" />
    <input type="hidden" id="apptype" runat="server" />
    <input type="hidden" id="pageflag" runat="server" />
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <a href="#" onclick="window.open('AddPhoto.aspx?entryid=<%= Request.QueryString["ApplicantID"] %>')">上传照片</a>
    <a href="PhotoDownload.aspx?entryid=<%= Request.QueryString["ApplicantID"] %>" target="_blank">下载照片</a>
  </form>
</body>
</html>
