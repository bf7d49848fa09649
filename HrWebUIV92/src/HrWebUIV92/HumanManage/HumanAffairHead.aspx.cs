/*
 * Builds the header of the personnel affairs screen: it fills a drop-down list with affair entries
 * whose values are page URLs, and picks the page the frame below it will load. On the first
 * request, Page_Load checks the "rs" licence and reads the required selectedid query value. It
 * then walks the human services and adds each service that passes the filters, and finally appends
 * fixed withdraw entries. The chosen URL is kept in view state through IFrameSrc, so it survives
 * postbacks, which skip all of this setup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// Header page for personnel affairs: lists the available affairs and selects the page shown in the frame.
    /// </summary>
    public class HumanAffairHead : KDBasePage
    {
        /// <summary>
        /// Banner control. Its text is set on every load and replaced by the withdraw heading when
        /// a withdraw affair is selected.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Each item's Value is a page URL, so reading the selected value gives the frame target
        /// directly.
        /// </summary>
        protected DropDownList ddlHumanList;

        /// <summary>
        /// URL for the content frame. It is stored in ViewState, so the value chosen on the first
        /// load is still there after postbacks.
        /// </summary>
        protected string IFrameSrc
        {
            get
            {
                if (this.ViewState["IFrameSrc"] != null)
                {
                    return this.ViewState["IFrameSrc"].ToString();
                }
                
                // An empty string is returned when nothing was ever set, for example when
                // selectedid matched no entry.
                return "";

            }
            set
            {
                this.ViewState["IFrameSrc"] = value;
            }
        }

        /// <summary>
        /// Flag kept in ViewState. Page_Load resets it to false on every request, postbacks
        /// included.
        /// </summary>
        protected bool IsShow
        {
            get
            {
                // Returns false for a missing or empty entry, and otherwise parses the stored
                // text, for example "True" becomes true; any other text makes bool.Parse throw.
                return this.ViewState["IsShow"] != null && this.ViewState["IsShow"].ToString()!=string.Empty && bool.Parse(this.ViewState["IsShow"].ToString());
            }
            set
            {
                this.ViewState["IsShow"] = value;
            }
        }

        /// <summary>
        /// Heading exposed to the markup. It stays empty unless a recognised source query value is
        /// present.
        /// </summary>
        protected string title = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HumanAffairHead));
            MyBanner1.text = HRResource.GetResource("人事事务处理", "009019031866");
            // This runs before the IsPostBack check, so IsShow is false at the start of every
            // request.
            IsShow = false;
            if (!IsPostBack)
            {
                try
                {
                    // If this check throws, the user is sent to the error page and nothing else on
                    // the page is built.
                    SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }

                Guid selectedId;
                string selectedIdStr;
                // The selected affair is mandatory. A missing or empty value throws, and a value
                // that is not a valid GUID makes the Guid constructor throw a FormatException.
                if (Request["selectedid"] != null && Request["selectedid"] != "")
                {
                    selectedId = new Guid(Request["selectedid"]);
                    selectedIdStr = Request["selectedid"];
                }
                else
                {
                    throw new Exception("selectedId is null");
                }

                // Only services that pass the exclusion list and the workflow check below get a
                // list entry.
                ServiceCollection services = ServiceFactory.Instance.GetHumanServices();
                string href = "";
                ListItem listItem;
                // Guid.ToString yields lowercase hex, so each ID is upper-cased before it is
                // compared with the uppercase constants.
                foreach (Service service in services)
                {
                    // These seven services are left out of the list altogether.
                    if (service.ID.ToString().Trim().ToUpper() == "2260C7D0-9A6B-4905-A277-31DCAC29E4E1") continue;
                    if (service.ID.ToString().Trim().ToUpper() == "B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48") continue;
                    if (service.ID.ToString().Trim().ToUpper() == "D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA") continue;
                    if (service.ID.ToString().Trim().ToUpper() == "063CC463-F5B4-4865-ADD7-963206A57EE8") continue;
                    if (service.ID.ToString().Trim().ToUpper() == "847AE1BB-F261-4C74-B2DB-766812011B2C") continue;
                    if (service.ID.ToString().Trim().ToUpper() == "CC23E83E-4E41-42B1-82BA-4C113949D92E") continue;
                    if (service.ID.ToString().Trim().ToUpper() == "1C879F98-047A-4F52-9169-A2735DDE5EE6") continue;
                    // Only services whose IsUseWorkflow value is 0 or 2 are listed; any other
                    // value skips the service.
                    if (service.IsUseWorkflow == 0 || service.IsUseWorkflow == 2)
                    {
                        // Maps a known service ID to the page that handles that affair.
                        switch (service.ID.ToString().ToUpper())
                        {
                            case "859816B9-5CB7-4B6D-9D06-63E61AF0F06D":
                                href = "HumanResignation.aspx";
                                break;
                            case "F0BE0253-9325-49BD-810F-7D81A5FAFD55":
                                href = "HumanLeave.aspx";
                                break;
                            case "E868EBFA-3527-46DD-90E3-1B19B05F4BEA":
                                href = "HumanEndLeave.aspx";
                                break;
                            case "01BE7EE3-81FA-4542-BB1C-82C2477F428C":
                                href = "HumanRetire.aspx";
                                break;
                            case "B313C077-9F2E-4229-A385-88F26E8A8383":
                                href = "HumanRedeploy.aspx";
                                break;
                            case "E0C8A753-D8E6-4224-AF80-9751D09A2120":
                                href = "HumanFire.aspx";
                                break;
                            case "0FD0D226-6C6C-47DF-83E0-CC138203C18B":
                                href = "HumanIndue.aspx";
                                break;
                            case "68074E60-F860-414D-A846-D206B0834A8D":
                                href = "HumanInToUn.aspx";
                                break;
                            case "F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD":
                                href = "HumanUnToIn.aspx";
                                break;
                            case "9921E892-A3D2-4876-A899-4BEF52F469E3":
                                href = "HumanTransferOut.aspx";
                                break;
                            case "3DA11C5D-F378-45DA-B27A-7FD587DFA266":
                                href = "HumanTransferIn.aspx";
                                break;
                            case "ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212":
                                href = "HumanReEngage.aspx";
                                break;
                            case "FA952CF9-604D-4B24-9702-3D9E1D8174EF":
                                href = "HumanRankChange.aspx";
                                break;
                        }

                        // A recognised source value replaces href for the current service with a
                        // page carrying a source query, and sets title. An unknown value leaves
                        // both as they are.
                        if (Request["source"] != null && Request["source"].ToString() != "")
                        {
                            // Matching ignores case and surrounding spaces, so " Retire " selects
                            // the retire case.
                            switch (Request["source"].ToString().ToLower().Trim())
                            {
                                case "outofposmanagement":
                                    href = "HumanUnToIn.aspx?source=outofposmanagement";
                                    title = HRResource.GetResource("不在职", "009019028279");
                                    break;
                                case "outofposmanagementdimission":
                                    href = "HumanResignation.aspx?source=outofposmanagement";
                                    title = HRResource.GetResource("不在职转辞职", "009019031870");
                                    break;
                                case "outofposmanagementfire":
                                    href = "HumanFire.aspx?source=outofposmanagement";
                                    title = HRResource.GetResource("不在职转辞退", "009019031871");
                                    break;
                                case "outofposmanagementretire":
                                    href = "HumanRetire.aspx?source=outofposmanagement";
                                    title = HRResource.GetResource("不在职转离退休", "009019031872");
                                    break;
                                case "engage":
                                    href = "HumanReEngage.aspx?source=engage";
                                    title = HRResource.GetResource("返聘", "009019029339");
                                    break;
                                case "retire":
                                    href = "HumanRetire.aspx?source=retire";
                                    title = HRResource.GetResource("离退休", "009019028287");
                                    break;
                                case "temptransferin":
                                    href = "HumanTransferIn.aspx?source=TempTransferIn";
                                    title = HRResource.GetResource("借调调回", "009019031868");
                                    break;
                                default:
                                    break;
                            }
                        }
                        // The service name is shown, and its page URL is stored as the item value.
                        listItem = new ListItem(service.Name, href);
                        // Matched by GUID equality, so letter case in the query value does not
                        // matter here.
                        if (selectedId.Equals(service.ID))
                        {
                            listItem.Selected = true;
                            // The selected service's page becomes the frame source.
                            IFrameSrc = href;
                        }
                        this.ddlHumanList.Items.Add(listItem);
                    }

                }

                // The three withdraw entries are always appended after the services, whatever the
                // selected id is.
                href = "HumanRedeployWithdraw.aspx";
                listItem = new ListItem("异动撤销", href);
                // Unlike the loop, this compares the raw query text exactly, so only the uppercase
                // form of the id selects the entry.
                if (selectedIdStr == "DDD8589D-20E3-4B40-8491-C7E6CF9B13DA")
                {
                    listItem.Selected = true;
                    IFrameSrc = href;
                    // Selecting a withdraw affair also switches the banner to the withdraw
                    // heading.
                    MyBanner1.text = HRResource.GetResource("人事事务撤消处理", "009019031869");
                }
                this.ddlHumanList.Items.Add(listItem);
                href = "HumanDimissionWithdraw.aspx";
                listItem = new ListItem("辞职撤销", href);
                if (selectedIdStr == "AFBD9243-FC60-4805-8C58-FB4CE2F350A5")
                {
                    listItem.Selected = true;
                    IFrameSrc = href;
                    MyBanner1.text = HRResource.GetResource("人事事务撤消处理", "009019031869");
                }
                this.ddlHumanList.Items.Add(listItem);
                href = "HumanFireWithdraw.aspx";
                listItem = new ListItem("辞退撤销", href);
                if (selectedIdStr == "0B721B30-1A20-4AFF-8D18-15DF9BFFE6A0")
                {
                    listItem.Selected = true;
                    IFrameSrc = href;
                    MyBanner1.text = HRResource.GetResource("人事事务撤消处理", "009019031869");
                }
                this.ddlHumanList.Items.Add(listItem);

                // These two affairs have no entry in the list. Clearing the selection avoids
                // leaving a stale item selected, and the frame still gets their withdraw page.
                if (selectedIdStr == "4CC2D1A8-08DE-450D-BAD7-343981AFD783")
                {
                    this.ddlHumanList.ClearSelection();
                    IFrameSrc = "HumanIndueWithdraw.aspx";
                    MyBanner1.text = HRResource.GetResource("人事事务撤消处理", "009019031869");
                }
                if (selectedIdStr == "BAFFF3F4-A22E-4A90-B961-71AABEB1A6C3")
                {
                    this.ddlHumanList.ClearSelection();
                    IFrameSrc = "HumanRankChangeWithdraw.aspx";
                    MyBanner1.text = HRResource.GetResource("人事事务撤消处理", "009019031869");
                }
            }
        }


        #region Web Form Designer generated code
        /// <summary>
        /// The Load handler is attached during Init, so Page_Load runs when the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
