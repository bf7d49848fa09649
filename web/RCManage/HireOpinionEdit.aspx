<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HireOpinionEdit" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HireOpinionEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="dllhrinitopinion" runat="server" />
    <asp:TextBox id="txthrinitreason" runat="server" />
    <asp:CheckBox id="ckcheckidcard" runat="server" />
    <asp:CheckBox id="ckcheckdegree" runat="server" />
    <asp:CheckBox id="ckcheckpositiontitle" runat="server" />
    <asp:CheckBox id="ckckeckdimission" runat="server" />
    <asp:CheckBox id="ckcheckdaiye" runat="server" />
    <asp:CheckBox id="ckcheckwugongxuke" runat="server" />
    <asp:CheckBox id="ckcheckshangganzheng" runat="server" />
    <asp:TextBox id="txthrinitappraiser" runat="server" />
    <asp:TextBox id="txthrinitdept" runat="server" />
    <asp:TextBox id="txthrinitpos" runat="server" />
    <asp:DropDownList id="ddlusedeptopinion" runat="server" />
    <asp:TextBox id="txtusedeptreason" runat="server" />
    <asp:TextBox id="txtusedeptplanposition" runat="server" />
    <asp:TextBox id="txtusedeptplandate" runat="server" />
    <asp:TextBox id="txtusedeptother" runat="server" />
    <asp:TextBox id="txtusedeptappraiser" runat="server" />
    <asp:TextBox id="txtusedept" runat="server" />
    <asp:TextBox id="txtusedeptpos" runat="server" />
    <asp:DropDownList id="ddlrelatedeptopinion" runat="server" />
    <asp:TextBox id="txtrelatedeptreason" runat="server" />
    <asp:TextBox id="txtrelatedeptappraiser" runat="server" />
    <asp:TextBox id="txtrelatedept" runat="server" />
    <asp:TextBox id="txtrelatedeptpos" runat="server" />
    <asp:TextBox id="txthrsurveyresult" runat="server" />
    <asp:DropDownList id="dllhropinion" runat="server" />
    <asp:TextBox id="txthrreason" runat="server" />
    <asp:CheckBox id="Checkbox1" runat="server" />
    <asp:CheckBox id="Checkbox2" runat="server" />
    <asp:CheckBox id="Checkbox3" runat="server" />
    <asp:CheckBox id="Checkbox4" runat="server" />
    <asp:CheckBox id="Checkbox5" runat="server" />
    <asp:CheckBox id="Checkbox6" runat="server" />
    <asp:CheckBox id="Checkbox7" runat="server" />
    <asp:TextBox id="txthrtrytime" runat="server" />
    <asp:TextBox id="txthrcontracttime" runat="server" />
    <asp:TextBox id="txthrpositionsalary" runat="server" />
    <asp:TextBox id="txthrappraisesalary" runat="server" />
    <asp:TextBox id="txthrcontracttype" runat="server" />
    <asp:TextBox id="txthrtrafficfee" runat="server" />
    <asp:TextBox id="txthrother" runat="server" />
    <asp:TextBox id="txthrdeptappraiser" runat="server" />
    <asp:TextBox id="txthrdept" runat="server" />
    <asp:TextBox id="txthrdeptpos" runat="server" />
    <asp:DropDownList id="dllofficeopinion" runat="server" />
    <asp:TextBox id="txtofficereason" runat="server" />
    <asp:TextBox id="txtofficeappraiser" runat="server" />
    <asp:TextBox id="txtofficedept" runat="server" />
    <asp:TextBox id="txtofficepos" runat="server" />
    <asp:DropDownList id="dllceoopinion" runat="server" />
    <asp:TextBox id="txtceoreason" runat="server" />
    <asp:TextBox id="txtceoappraiser" runat="server" />
    <asp:TextBox id="txtceodept" runat="server" />
    <asp:TextBox id="txtceopos" runat="server" />
    <asp:TextBox id="txtregisterdept" runat="server" />
    <asp:TextBox id="txtregisterposition" runat="server" />
    <asp:TextBox id="txtregistercontract" runat="server" />
    <asp:TextBox id="txtregistercontractperiod" runat="server" />
    <asp:DropDownList id="ddlregistermentor" runat="server">
      <%-- 导师协议: the code names items 1 and 2 (未签, 已签) and saves the value as FHasMentorContract (推断: "", 0, 1) --%>
      <asp:ListItem Value="" />
      <asp:ListItem Value="0">未签</asp:ListItem>
      <asp:ListItem Value="1">已签</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox id="txtmentor" runat="server" />
    <a href="#" onclick="F7Open('employee', false, 'f_setMentor'); return false;">导师</a>
    <script type="text/javascript">
      // The F7 page's employee is the mentor: his EM_ID into hdregistermentorid (the save's FMentorID), his name and unit into the boxes
      // (the page shows his post again once saved).
      function f_setMentor(ids, names, fullnames) {
        document.getElementById("hdregistermentorid").value = ids[0];
        document.getElementById("txtmentor").value = names[0];
        document.getElementById("txtmentordept").value = fullnames[0];
        document.getElementById("txtmentorposition").value = "";
      }
    </script>
    <asp:CheckBox id="ckregisteridcard" runat="server" />
    <asp:CheckBox id="ckregisterdegree" runat="server" />
    <asp:CheckBox id="ckregisterpositiontitle" runat="server" />
    <asp:CheckBox id="ckregisterdimission" runat="server" />
    <asp:CheckBox id="ckregisterdaiye" runat="server" />
    <asp:CheckBox id="ckregisterwugongxuke" runat="server" />
    <asp:CheckBox id="ckregistershangganzheng" runat="server" />
    <asp:TextBox id="txtregisterappraiser" runat="server" />
    <asp:TextBox id="txtregisterappraiserdept" runat="server" />
    <asp:TextBox id="txtregisterpos" runat="server" />
    <asp:TextBox id="txtapplicantname" runat="server" />
    <asp:TextBox id="txtapplydept" runat="server" />
    <asp:TextBox id="txtapplyposition" runat="server" />
    <asp:TextBox id="txtmentordept" runat="server" />
    <asp:TextBox id="txtmentorposition" runat="server" />
    <input type="hidden" id="hdregister" runat="server" />
    <input type="hidden" id="hdceoapprove" runat="server" />
    <input type="hidden" id="hdhrinit" runat="server" />
    <input type="hidden" id="hdhr" runat="server" />
    <input type="hidden" id="hduserdept" runat="server" />
    <input type="hidden" id="hdrelatedept" runat="server" />
    <input type="hidden" id="hdofficedrt" runat="server" />
    <input type="hidden" id="hdapplicantid" runat="server" />
    <input type="hidden" id="hdapplicanttype" runat="server" />
    <input type="hidden" id="hdinterviewid" runat="server" />
    <asp:DropDownList id="dllhrinitfen" runat="server" />
    <asp:DropDownList id="dllhrinitmiao" runat="server" />
    <asp:DropDownList id="ddluserdeptfen" runat="server" />
    <asp:DropDownList id="ddluserdeptmiao" runat="server" />
    <asp:DropDownList id="ddlrelatedeptfen" runat="server" />
    <asp:DropDownList id="ddlrelatedeptmiao" runat="server" />
    <asp:DropDownList id="ddlhrfen" runat="server" />
    <asp:DropDownList id="ddlhrmiao" runat="server" />
    <asp:DropDownList id="ddlofficefen" runat="server" />
    <asp:DropDownList id="ddlofficemiao" runat="server" />
    <asp:DropDownList id="ddlceofen" runat="server" />
    <asp:DropDownList id="ddlceomiao" runat="server" />
    <asp:DropDownList id="ddlregfen" runat="server" />
    <asp:DropDownList id="ddlregmiao" runat="server" />
    <input type="hidden" id="hduserdeptappraisedate" runat="server" />
    <kdweb:DatePicker id="dpUserdeptappraisedate" for="hduserdeptappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hdhrinitappraisedate" runat="server" />
    <kdweb:DatePicker id="dpHrinitappraisedate" for="hdhrinitappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hdrelateappraisedate" runat="server" />
    <kdweb:DatePicker id="dpRelateappraisedate" for="hdrelateappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hdhrappraisedate" runat="server" />
    <kdweb:DatePicker id="dpHrappraisedate" for="hdhrappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hdofficeappraisedate" runat="server" />
    <kdweb:DatePicker id="dpOfficeappraisedate" for="hdofficeappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hdceoappraisedate" runat="server" />
    <kdweb:DatePicker id="dpCeoappraisedate" for="hdceoappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hdregregisterdate" runat="server" />
    <kdweb:DatePicker id="dpRegregisterdate" for="hdregregisterdate"></kdweb:DatePicker>
    <input type="hidden" id="hdhrplanregisterdate" runat="server" />
    <kdweb:DatePicker id="dpHrplanregisterdate" for="hdhrplanregisterdate"></kdweb:DatePicker>
    <input type="hidden" id="hdregappraisedate" runat="server" />
    <kdweb:DatePicker id="dpRegappraisedate" for="hdregappraisedate"></kdweb:DatePicker>
    <input type="hidden" id="hduserdeptplandate" runat="server" />
    <kdweb:DatePicker id="dpUserdeptplandate" for="hduserdeptplandate"></kdweb:DatePicker>
    <input type="hidden" id="hdhrinitappraiserid" runat="server" />
    <input type="hidden" id="hduserdeptappraiserid" runat="server" />
    <input type="hidden" id="hdrelatedeptappraiserid" runat="server" />
    <input type="hidden" id="hdofficeappraiserid" runat="server" />
    <input type="hidden" id="hdceoappraiserid" runat="server" />
    <input type="hidden" id="hdhrappraiserid" runat="server" />
    <input type="hidden" id="hdregisterappraiserid" runat="server" />
    <input type="hidden" id="hdhrcontractid" runat="server" />
    <input type="hidden" id="hdusedeptplanpositionid" runat="server" />
    <input type="hidden" id="hdregisterpositionid" runat="server" />
    <input type="hidden" id="hdregistercontractid" runat="server" />
    <input type="hidden" id="hdregistermentorid" runat="server" />
    <asp:CheckBoxList id="cbxListHrinit" runat="server" />
    <asp:CheckBoxList id="cbxListHr" runat="server" />
    <asp:CheckBoxList id="cbxListRegister" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" Text="保存" />
    <script type="text/javascript">
      // The appraisal dates come prefilled with their time, and the save joins the hour and minute lists to them: each keeps the date that its box shows
      ["hdceoappraisedate", "hdhrinitappraisedate", "hdhrappraisedate", "hduserdeptappraisedate", "hdrelateappraisedate", "hdofficeappraisedate", "hdregappraisedate"].forEach(function (id) {
        var h = document.getElementById(id); h.value = h.value.split(" ")[0];
      });
    </script>
    <script type="text/javascript">
      // ContractSelect hands "contractid|name" into the contract whose link opened it (人力资源部 or 报到)
      var contractFor = "hr";
      function f_setContract(v) {
        var n = v.split("|");
        document.getElementById(contractFor == "hr" ? "hdhrcontractid" : "hdregistercontractid").value = n[0];
        document.getElementById(contractFor == "hr" ? "txthrcontracttype" : "txtregistercontract").value = n.slice(1).join("|");
      }
    </script>
    <a href="#" onclick="contractFor = 'hr'; window.open('ContractSelect.aspx'); return false;">合同</a>
    <a href="#" onclick="contractFor = 'register'; window.open('ContractSelect.aspx'); return false;">报到合同</a>
  </form>
</body>
</html>
