/*
 * Extends the TabStrip web control so that it renders as a TSNS:TabStrip element driven by client
 * behavior files, adding settings for separators, scroll and menu buttons, tab counts and a hidden
 * pop-up list of tabs. Most settings live in ViewState, and defaults are returned while they are
 * unset. Render rebuilds the pop-up div, copies each item's full text into its tooltip and
 * shortens the visible text, then writes the settings as attributes. It picks fixed image sets for
 * the MainTabStrip and NormalTabStrip models and the individual properties otherwise. The first
 * shown tab index round-trips through a hidden field registered in OnPreRender and read back in
 * LoadPostData, and a "closeBtn" postback removes the selected tab together with its separator.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Globalization;
using Microsoft.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls.Design;

namespace Kingdee.Web.UI.WebControls
{
    public class KDTabStripOld : TabStrip, IPostBackEventHandler, IPostBackDataHandler
    {
        /// <summary>
        /// The model and the two widths below are held in plain fields, not ViewState, so they
        /// return to these defaults on each request unless set again. Render compares the model
        /// against MainTabStrip and NormalTabStrip to choose an image set.
        /// </summary>
        private ModelType __tabStripType = ModelType.MainTabStrip;
        Unit __tabWidth = Unit.Pixel(75);
        Unit __popWidth = Unit.Pixel(140);
        Unit __tabTotalWidth = Unit.Pixel(200);
        /// <summary>
        /// DefaultSeparatorStyle is kept here rather than in ViewState and is null until it is
        /// assigned.
        /// </summary>
        CssCollection __defaultSeparatorStyle = null;
        /// <summary>
        /// Both are rebuilt by InitTabInfoTable on every Render, with the table placed inside the
        /// div.
        /// </summary>
        WebControl __tabInfoTable;
        WebControl __popDiv;
        [Description("TabStrip控件的模式")]
        public ModelType TabStripModel
        {
            get
            {
                return __tabStripType;
            }
            set
            {
                __tabStripType = value;
            }
        }
        [Description("页签的宽度")]
        public Unit TabWidth
        {
            get
            {
                return __tabWidth;
            }
            set
            {
                __tabWidth = value;
            }
        }
        [Description("弹出标签信息窗口的宽度")]
        public Unit PopWidth
        {
            get
            {
                return __popWidth;
            }
            // A width whose numeric value is under 140 is stored as 140 pixels instead, for
            // example 100 becomes 140px.
            set
            {
                __popWidth = value;
                if (__popWidth.Value < Unit.Pixel(140).Value)
                {
                    __popWidth = Unit.Pixel(140);
                }
            }

        }
        [Description("控件的客户端图片的路径")]
        public string ImagePath
        {
            get
            {
                // The default "images/" ends in a slash because Render appends file names
                // directly, as in ImagePath + "page_1_btleft.gif".
                if (ViewState["ImagePath"] != null)
                {
                    return (string)ViewState["ImagePath"];
                }
                return "images/";
            }
            set
            {
                ViewState["ImagePath"] = value;
            }
        }
        [Category("Separator Defaults")]
        public bool UsePolarSeparator
        {
            get
            {
                // An unset flag reads as false, as do HiddenMoreIcon and RollTabToLast.
                return (ViewState["UsePolarSeparator"] != null && (bool)ViewState["UsePolarSeparator"]);
            }
            set
            {
                ViewState["UsePolarSeparator"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string HeadSepDefaultImgUrl
        {
            get
            {
                if (ViewState["HeadSepDefaultImgUrl"] != null)
                {
                    return (string)ViewState["HeadSepDefaultImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["HeadSepDefaultImgUrl"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string LineRightDefaultImgUrl
        {
            get
            {
                if (ViewState["LineRightDefaultImgUrl"] != null)
                {
                    return (string)ViewState["LineRightDefaultImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["LineRightDefaultImgUrl"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string HeadSepHoverImgUrl
        {
            get
            {
                if (ViewState["HeadSepHoverImgUrl"] != null)
                {
                    return (string)ViewState["HeadSepHoverImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["HeadSepHoverImgUrl"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string HeadSepSelectImgUrl
        {
            get
            {
                if (ViewState["HeadSepSelectImgUrl"] != null)
                {
                    return (string)ViewState["HeadSepSelectImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["HeadSepSelectImgUrl"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string TrailSepDefaultImgUrl
        {
            get
            {
                if (ViewState["TrailSepDefaultImgUrl"] != null)
                {
                    return (string)ViewState["TrailSepDefaultImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["TrailSepDefaultImgUrl"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string TrailSepHoverImgUrl
        {
            get
            {
                if (ViewState["TrailSepHoverImgUrl"] != null)
                {
                    return (string)ViewState["TrailSepHoverImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["TrailSepHoverImgUrl"] = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string TrailSepSelectImgUrl
        {
            get
            {
                if (ViewState["TrailSepSelectImgUrl"] != null)
                {
                    return (string)ViewState["TrailSepSelectImgUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["TrailSepSelectImgUrl"] = value;
            }
        }
        [Editor(typeof(CssCollectionEditor), typeof(UITypeEditor))]
        public CssCollection DefaultSeparatorStyle
        {
            get
            {
                return __defaultSeparatorStyle;
            }
            set
            {
                __defaultSeparatorStyle = value;
            }
        }
        [Category("Separator Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string SepFSelectedImageUrl
        {
            get
            {
                if (ViewState["SepFSelectedImageUrl"] != null)
                {
                    return (string)ViewState["SepFSelectedImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["SepFSelectedImageUrl"] = value;
            }
        }
        [Category("More Defaults")]
        public bool HiddenMoreIcon
        {
            get
            {
                return (ViewState["HiddenMoreIcon"] != null && (bool)ViewState["HiddenMoreIcon"]);
            }
            set
            {
                ViewState["HiddenMoreIcon"] = value;
            }
        }
        [Category("Tab can be roll to last Defaults")]
        public bool RollTabToLast
        {
            get
            {
                return (ViewState["RollTabToLast"] != null && (bool)ViewState["RollTabToLast"]);
            }
            set
            {
                ViewState["RollTabToLast"] = value;
            }
        }
        [Category("More Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string PreviousImageUrl
        {
            get
            {
                if (ViewState["PreviousImageUrl"] != null)
                {
                    return (string)ViewState["PreviousImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["PreviousImageUrl"] = value;
            }
        }
        [Category("More Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string NextImageUrl
        {
            get
            {
                if (ViewState["NextImageUrl"] != null)
                {
                    return (string)ViewState["NextImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["NextImageUrl"] = value;
            }
        }
        [Category("More Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string MenuImageUrl
        {
            get
            {
                if (ViewState["MenuImageUrl"] != null)
                {
                    return (string)ViewState["MenuImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuImageUrl"] = value;
            }
        }

        [Category("More Defaults"), Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
        public string CloseImageUrl
        {
            get
            {
                if (ViewState["CloseImageUrl"] != null)
                {
                    return (string)ViewState["CloseImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["CloseImageUrl"] = value;
            }
        }
        [Category("Separator Defaults")]
        public bool IsSpecialMode
        {
            get
            {
                // Unlike the other flags, an unset value reads as true. It only reaches the output
                // in the custom model, since the two fixed models write isSpecialMode true
                // regardless.
                return ViewState["IsSpecialMode"] == null || (bool)ViewState["IsSpecialMode"];

            }
            set
            {
                ViewState["IsSpecialMode"] = value;
            }
        }
        [Category("Tab Defaults")]
        public int NumTabShow
        {
            get
            {
                if (ViewState["NumTabShow"] != null)
                {
                    return (int)ViewState["NumTabShow"];
                }
                return 8;
            }
            set
            {
                // Values below 1 are stored as 1, so 0 or a negative count becomes 1; while unset
                // the count is 8.
                if (value < 1)
                {
                    value = 1;
                }
                ViewState["NumTabShow"] = value;
            }
        }
        [Category("Tab Defaults")]
        public int MaxTabNum
        {
            get
            {
                if (ViewState["MaxTabNum"] != null)
                {
                    return (int)ViewState["MaxTabNum"];
                }
                return 20;
            }
            set
            {
                // Same clamp as NumTabShow, with 20 returned while unset.
                if (value < 1)
                {
                    value = 1;
                }
                ViewState["MaxTabNum"] = value;
            }
        }
        public CultureInfo Culture
        {
            get
            {
                if (ViewState["Culture"] != null)
                {
                    return (CultureInfo)ViewState["Culture"];
                }
                return CultureInfo.CurrentCulture;
            }
            set
            {
                ViewState["Culture"] = value;
            }
        }
        [Description("控件的客户端脚本的路径")]
        public string BehaviorPath
        {
            get
            {

                // The default "behaviors/" ends in a slash because tabstrip.htc and TabList.htc
                // are appended straight onto it.
                if (ViewState["BehaviorPath"] != null)
                {
                    return (string)ViewState["BehaviorPath"];
                }
                return "behaviors/";
            }
            set
            {

                ViewState["BehaviorPath"] = value;
            }
        }

        public int FirstShowTabIndex
        {
            get
            {
                // Holds the index written to the hidden state field in OnPreRender and restored in
                // LoadPostData; it is 0 while unset.
                object o = ViewState["FirstShowTabIndex"];
                if (o != null)
                {
                    return (int)o;
                }
                return 0;
            }
            set
            {
                ViewState["FirstShowTabIndex"] = value;
            }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            // InitTabInfoTable must run first because __popDiv is only created there. AddToolTip
            // runs before AbbreviateText so that tooltips keep the full text.
            InitTabInfoTable();
            AddToolTip();
            AbbreviateText();
            if (RunningInDesignMode())
            {
                // Visible only decides whether the div is written at all. At runtime it is written
                // together with its display:none style.
                __popDiv.Visible = false;
            }
            else
            {
                __popDiv.Visible = true;
            }
            __popDiv.RenderControl(writer);
            // Declares the TSNS namespace prefix and imports BehaviorPath + "tabstrip.htc" as its
            // implementation, which the TSNS:TabStrip tag rendered below relies on.
            writer.Write("<?XML:NAMESPACE PREFIX=\"TSNS\" /><?IMPORT NAMESPACE=\"TSNS\" IMPLEMENTATION=\"" + this.BehaviorPath + "tabstrip.htc\" />");
            writer.WriteLine();
            // 浏览器不载入 tabstrip.htc：由其替身 BehaviorLibrary/behaviors.js 把所点页签的序号交给服务器
            writer.WriteLine("<script src=\"" + ResolveUrl("~/BehaviorLibrary/behaviors.js") + "\"></script>");
            // Attributes added from here on go onto the TSNS:TabStrip begin tag. selectedIndex and
            // hiddenName give the client the current tab and the name of the hidden state field.
            this.AddAttributesToRender(writer);
            string cssString;
            int index = this.SelectedIndex;
            writer.AddAttribute("selectedIndex", index.ToString());
            writer.AddAttribute("hiddenName", this.HiddenID);
            writer.AddAttribute("imagePath", this.ImagePath);
            writer.AddAttribute("behaviorPath", this.BehaviorPath);
            // Only the number is written, for example 75 for the default 75px, while
            // tabDefaultStyle below uses the full unit text.
            writer.AddAttribute("tabWidth", this.TabWidth.Value.ToString());
            writer.AddAttribute("autoPostBack", this.AutoPostBack.ToString());

            if (this.Orientation == Microsoft.Web.UI.WebControls.Orientation.Vertical)
            {
                writer.AddAttribute("orientation", "vertical");
            }

            // When TargetID is set, the ClientID of the resolved Target is sent rather than the ID
            // itself.
            if (this.TargetID != string.Empty)
            {
                writer.AddAttribute("targetID", Target.ClientID);
            }
            // The separator hover image and the hover and selected separator styles are written in
            // every model, so they apply even alongside the fixed image sets.
            if (SepHoverImageUrl != string.Empty)
                writer.AddAttribute("sepHoverImageUrl", SepHoverImageUrl);
            cssString = this.SepHoverStyle.CssText;
            if (cssString != string.Empty)
                writer.AddAttribute("sepHoverStyle", cssString);
            cssString = this.SepSelectedStyle.CssText;
            if (cssString != string.Empty)
                writer.AddAttribute("sepSelectedStyle", cssString);
            // Flags like this one are written only when true, as the lower-case text "true".
            if (RollTabToLast)
            {
                writer.AddAttribute("rollTabToLast", RollTabToLast.ToString().ToLower());
            }
            if (HeadSepDefaultImgUrl != string.Empty)
                writer.AddAttribute("headSepDefaultImgUrl", this.HeadSepDefaultImgUrl);
            if (TabStripModel.ToString() != string.Empty)
                writer.AddAttribute("TabStripModel", TabStripModel.ToString());
            // The tab hover style and the head and trail separator images are likewise written in
            // every model whenever they are non-empty.
            cssString = this.TabHoverStyle.CssText;
            if (cssString != string.Empty)
                writer.AddAttribute("tabHoverStyle", cssString);
            if (HeadSepHoverImgUrl != string.Empty)
                writer.AddAttribute("headSepHoverImgUrl", this.HeadSepHoverImgUrl);
            if (HeadSepSelectImgUrl != string.Empty)
                writer.AddAttribute("headSepSelectImgUrl", this.HeadSepSelectImgUrl);
            if (TrailSepDefaultImgUrl != string.Empty)
                writer.AddAttribute("trailSepDefaultImgUrl", this.TrailSepDefaultImgUrl);
            if (TrailSepHoverImgUrl != string.Empty)
                writer.AddAttribute("trailSepHoverImgUrl", this.TrailSepHoverImgUrl);
            if (this.TrailSepSelectImgUrl != string.Empty)
                writer.AddAttribute("trailSepSelectImgUrl", this.TrailSepSelectImgUrl);
            if (HiddenMoreIcon)
            {
                writer.AddAttribute("hiddenMoreIcon", HiddenMoreIcon.ToString().ToLower());
            }
            // MainTabStrip and NormalTabStrip ignore the separator, style and button image
            // properties and write fixed file names under ImagePath. They differ in separator
            // images, separator width (27px versus 22px) and tab fill images, and they share the
            // four button images.
            if (this.__tabStripType == ModelType.MainTabStrip)
            {
                writer.AddAttribute("isSpecialMode", "true");
                writer.AddAttribute("lineRightDefaultImgUrl", this.ImagePath + "page2_lineright_fill.gif");
                writer.AddAttribute("sepDefaultImageUrl", this.ImagePath + "page_2&2.gif");
                writer.AddAttribute("sepDefaultStyle", "width:27px;");
                writer.AddAttribute("sepFSelectedImageUrl", this.ImagePath + "page_2&1.gif");
                writer.AddAttribute("sepSelectedImageUrl", this.ImagePath + "page_1&2.gif");
                writer.AddAttribute("tabDefaultStyle", "font-family:Arial;font-size:9pt;color:#000000;width:" + TabWidth.ToString() + ";height:19;text-align:center;border-top:0px solid #8D8D85;vertical-align:middle;background-image:url(" + this.ImagePath + "page_2_fill.gif);padding-top:5px;");
                writer.AddAttribute("tabSelectedStyle", "background-image:url(" + this.ImagePath + "page_1_fill.gif);color:#000000;vertical-align:middle;padding-top:5px;");
                writer.AddAttribute("usePolarSeparator", "true");
                writer.AddAttribute("previousImageUrl", this.ImagePath + "page_1_btleft.gif");
                writer.AddAttribute("nextImageUrl", this.ImagePath + "page_1_btright.gif");
                writer.AddAttribute("menuImageUrl", this.ImagePath + "page_1_btmenu.gif");
                writer.AddAttribute("closeImageUrl", this.ImagePath + "page_1_btclose.gif");
            }
            else if (this.__tabStripType == ModelType.NormalTabStrip)
            {
                writer.AddAttribute("isSpecialMode", "true");
                writer.AddAttribute("lineRightDefaultImgUrl", this.ImagePath + "page2_lineright_fill.gif");
                writer.AddAttribute("sepDefaultImageUrl", this.ImagePath + "page2_2&2.gif");
                writer.AddAttribute("sepDefaultStyle", "width:22px;");
                writer.AddAttribute("sepFSelectedImageUrl", this.ImagePath + "page2_2&1.gif");
                writer.AddAttribute("sepSelectedImageUrl", this.ImagePath + "page2_1&2.gif");
                writer.AddAttribute("tabDefaultStyle", "font-family:Arial;font-size:9pt;color:#000000;width:" + TabWidth.ToString() + ";height:19;text-align:center;border-top:0px solid #8D8D85;vertical-align:middle;background-image:url(" + this.ImagePath + "page2_2_fill.gif);padding-top:5px;");
                writer.AddAttribute("tabSelectedStyle", "background-image:url(" + this.ImagePath + "page2_1_fill.gif);color:#000000;vertical-align:middle;padding-top:5px;");
                writer.AddAttribute("usePolarSeparator", "true");
                writer.AddAttribute("previousImageUrl", this.ImagePath + "page_1_btleft.gif");
                writer.AddAttribute("nextImageUrl", this.ImagePath + "page_1_btright.gif");
                writer.AddAttribute("menuImageUrl", this.ImagePath + "page_1_btmenu.gif");
                writer.AddAttribute("closeImageUrl", this.ImagePath + "page_1_btclose.gif");
            }
            else
            {
                // Only the custom model uses the properties, writing each image or style only when
                // it is non-empty. usePolarSeparator is always written, as "true" or "false".
                if (IsSpecialMode)
                {
                    writer.AddAttribute("isSpecialMode", IsSpecialMode.ToString().ToLower());
                }
                if (LineRightDefaultImgUrl != string.Empty)
                    writer.AddAttribute("lineRightDefaultImgUrl", LineRightDefaultImgUrl);
                if (this.SepDefaultImageUrl != string.Empty)
                    writer.AddAttribute("sepDefaultImageUrl", this.SepDefaultImageUrl);
                cssString = this.SepDefaultStyle.CssText;
                if (cssString != string.Empty)
                    writer.AddAttribute("sepDefaultStyle", cssString);
                if (this.SepFSelectedImageUrl != string.Empty)
                    writer.AddAttribute("sepFSelectedImageUrl", this.SepFSelectedImageUrl);
                if (this.SepSelectedImageUrl != string.Empty)
                    writer.AddAttribute("sepSelectedImageUrl", this.SepSelectedImageUrl);
                cssString = this.TabDefaultStyle.CssText;
                if (cssString != string.Empty)
                    writer.AddAttribute("tabDefaultStyle", cssString);
                cssString = this.TabSelectedStyle.CssText;
                if (cssString != string.Empty)
                    writer.AddAttribute("tabSelectedStyle", cssString);
                writer.AddAttribute("usePolarSeparator", UsePolarSeparator.ToString().ToLower());
                if (PreviousImageUrl != string.Empty)
                {
                    writer.AddAttribute("previousImageUrl", PreviousImageUrl);
                }
                if (NextImageUrl != string.Empty)
                {
                    writer.AddAttribute("nextImageUrl", NextImageUrl);
                }
                if (MenuImageUrl != string.Empty)
                {
                    writer.AddAttribute("menuImageUrl", MenuImageUrl);
                }
                if (CloseImageUrl != string.Empty)
                {
                    writer.AddAttribute("closeImageUrl", CloseImageUrl);
                }


            }
            // Both counts are always written, falling back to 8 and 20 while unset.
            writer.AddAttribute("numTabShow", NumTabShow.ToString());
            writer.AddAttribute("maxTabNum", MaxTabNum.ToString());
            if (Page != null)
            {
                // On a tab change the client copies the new index into the element named by
                // ClientHelperID. With AutoPostBack on, the _submitting attribute stops a second
                // postback while one is under way, and it is reset to false if starting the
                // postback throws.
                string js = this.ClientHelperID + ".value=event.index";
                if (AutoPostBack)
                {
                    js += ";if (getAttribute('_submitting') != 'true'){" +
                       "setAttribute('_submitting','true');" +
                       "try{" +
                       Page.GetPostBackEventReference(this, string.Empty) +
                       ";}catch(e){setAttribute('_submitting','false');}}";
                }
                writer.AddAttribute("onSelectedIndexChange", "JScript:" + js);
                // Once the client behavior is ready, it copies its selectedIndex into the same
                // helper element and ignores any error.
                writer.AddAttribute("onwcready", "JScript:try{" + ClientHelperID + ".value=selectedIndex}catch(e){}");
            }
            // The href carries a postback with the argument "a", which RaisePostBackEvent does not
            // act on.
            writer.AddAttribute("href", "javascript:" + Page.GetPostBackEventReference(this, "a"));
            writer.RenderBeginTag("TSNS:TabStrip");
            writer.WriteLine();
            // The child tabs and separators render inside the TSNS:TabStrip element.
            this.RenderContents(writer);
            writer.RenderEndTag();

        }
        protected override void RaisePostBackEvent(string eventArgument)
        {
            // Only the "closeBtn" argument does anything, removing the currently selected tab
            // through DeleteItem; every other argument is ignored.
            if (eventArgument == "closeBtn")
            {
                DeleteItem(SelectedIndex);
            }
        }
        #region TabItem Manipulations
        protected void ComInit()
        {

        }
        /// <summary>
        /// Delete the tab for index when it's a index
        /// </summary>
        public void DeleteItem(int indexToDelete)
        {
            // Items holds separators and tabs together, and the arithmetic takes tab i at position
            // 2i+1 with its separator at 2i. Removing 2i+1 before 2i keeps the lower position
            // valid, for example index 2 removes positions 5 and then 4.
            int index = indexToDelete;

            // In the MainTabStrip model the tab at index 0 is never removed; the check compares
            // the enum's name as a string.
            if (TabStripModel.ToString() == "MainTabStrip")
            {
                if (index > 0)
                {
                    Items.RemoveAt(2 * index + 1);
                    Items.RemoveAt(2 * index);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Other models never remove the last remaining tab. For index 0, position 1 is
                // removed twice, which takes the first tab and then the separator that shifted
                // into its place, leaving the item at position 0.
                if (Items.NumTabs != 1)
                {
                    if (index == 0)
                    {
                        Items.RemoveAt(1);
                        Items.RemoveAt(1);
                    }
                    else
                    {
                        Items.RemoveAt(2 * index + 1);
                        Items.RemoveAt(2 * index);
                    }
                }
            }
        }
        /// <summary>
        /// Add the tab to tabstrip
        /// </summary>
        public void AddItem(int index, string tabText)
        {
            int indexToInsert = index;

            // The text goes into the tooltip as well as into Text, since Render shortens Text
            // later.
            Tab tabToAdd = new Tab();
            tabToAdd.ToolTip = tabText;
            TabSeparator tabSeparatorToAdd = new TabSeparator();
            tabToAdd.Text = tabText;
            // Appending at index NumTabs puts the separator at 2i and the tab at 2i+1, for example
            // positions 4 and 5 when there are 2 tabs. Otherwise both are inserted at 2i+1,
            // separator first, so the tab lands before it: inserting at index 1 puts the new tab
            // at 3 and its separator at 4, pushing the old tab 1 to 5.
            if (indexToInsert == Items.NumTabs)
            {
                Items.AddAt(2 * indexToInsert, tabSeparatorToAdd);
                Items.AddAt(2 * indexToInsert + 1, tabToAdd);
            }
            else
            {
                Items.AddAt(2 * indexToInsert + 1, tabSeparatorToAdd);
                Items.AddAt(2 * indexToInsert + 1, tabToAdd);
            }
        }

        #endregion
        #region RenderTabToolBar
        //渲染标签的Pop框
        private void InitTabInfoTable()
        {
            // A fresh div and table are built on each render, and their IDs embed the control ID,
            // for example "__TabInfoDiv__tabs1". The div starts hidden with display:none and
            // carries the pop width number in a TableWidth attribute.
            __popDiv = new WebControl(HtmlTextWriterTag.Div);
            __popDiv.ID = "__TabInfoDiv__" + this.ID;
            __popDiv.Width = PopWidth;
            __popDiv.Attributes.Add("TableWidth", PopWidth.Value.ToString());
            __popDiv.Style.Add("display", "none");
            __tabInfoTable = new WebControl(HtmlTextWriterTag.Table);
            __tabInfoTable.Width = Unit.Percentage(100);
            __tabInfoTable.Height = Unit.Percentage(100);
            __tabInfoTable.Style.Add("font", "9pt Arial");
            // The table is bound to TabList.htc under BehaviorPath, which supplies its client
            // behavior.
            __tabInfoTable.Style.Add("behavior", "url('" + BehaviorPath + "TabList.htc')");
            __tabInfoTable.ID = "__TabInfoTable__" + this.ID;
            __popDiv.Controls.Add(__tabInfoTable);
        }

        private bool RunningInDesignMode()
        {
            // Without a Site, as on a live page, the control is never treated as being in the
            // designer.
            if (this.Site == null)
            { return false; }
            return Site.DesignMode;
        }
        #endregion
        /// <summary>
        /// 为选项卡显示加上title属性
        /// </summary>
        private void AddToolTip()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // Copies each item's text into its tooltip, separators included, so the full text
                // stays available after AbbreviateText shortens it.
                Items[i].ToolTip = Items[i].Text;
            }
        }
        /// <summary>
        /// 在选项卡时候显示缩略信息
        /// </summary>
        private void AbbreviateText()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // Text longer than five characters keeps its first four plus "...", for example
                // "Employees" becomes "Empl...", and five-character text is left as is. A second
                // pass turns "Empl..." into "Empl..." again, so repeated calls give the same
                // result.
                if (Items[i].Text.Length > 5)
                {
                    Items[i].Text = Items[i].Text.Substring(0, 4) + "...";
                }
            }
        }
        /// <summary>
        /// 更多栏
        /// </summary>
        private class MoreBar : WebControl
        {
            public MoreBar()
                : base(HtmlTextWriterTag.Span)
            {
                // The class name joins "More_" with the control's UniqueID as it stands when the
                // constructor runs.
                Attributes["class"] = "More_" + this.UniqueID;
            }
        }

        #region State Additions
        protected string HiddenID
        {
            // For example, ClientID "tabs1" gives "__tabs1_State". This name is both the hidden
            // field registered in OnPreRender and the key read in LoadPostData.
            get { return "__" + this.ClientID + "_State"; }
        }
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // Restores FirstShowTabIndex from the hidden field before the base TabStrip reads its
            // own data. A missing field gives 0, and a value outside the Int16 range makes Convert
            // throw.
            FirstShowTabIndex = Convert.ToInt16(postCollection[this.HiddenID]);
            return base.LoadPostData(postDataKey, postCollection);
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                // Runs after base.OnPreRender and writes the current FirstShowTabIndex into the
                // hidden field, so the value comes back on the next postback.
                Page.RegisterHiddenField(this.HiddenID, FirstShowTabIndex.ToString());
            }
        }
        #endregion


    }
}
