/*
 * Adds a paging footer, row numbering, optional sorting and keyword search to a DataGrid, and can
 * fetch one page at a time through a stored procedure. The grid works in one of two modes. With
 * DataSourceExeSql empty, it pages an in-memory DataTable, DataView or collection supplied by the
 * GetDataSource event. Otherwise it runs that SQL through p_HR_SplitPage for the current page
 * only. Every change, whether a sort, a footer link, a typed page index or size, or a Refresh from
 * the client script, ends in DataBind. DataBind clamps the page index, recomputes the counts and
 * keeps them in ViewState so the next request can use them.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Data;
using Pair = System.Web.UI.Pair;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.Common;

using Kingdee.BOS.SystemFramework;


namespace Kingdee.Web.UI.WebControls
{
	/// <summary>
	/// The footer links and inputs post back to this control itself with string arguments, and
	/// RaisePostBackEvent turns those arguments into page, size or refresh changes.
	/// </summary>
	public class KDGrid : DataGrid, INamingContainer,IPostBackEventHandler
	{	
		#region Constants
		private const string DefaultPageSizeQueryStringKey		= "PageSize";
		private const string DefaultPageIndexQueryStringKey		= "PageIndex";
		private const string DefaultLocationItemIdQueryStringKey	= "LocateItemId";
		private const string DefaultLocationItemIndexQueryStringKey	= "LocateItemIndex";
		private const string DefaultMaxReturnQueryStringKey		= "MaxReturn";
		private const int	 DefaultPageSize					= 10;
		private const string DefaultCssClass					= "datalist";
		#endregion

		#region Fields
		/// <summary>
		/// Key for the GetDataSource handler in the control's Events list; it is static so every
		/// instance uses the same key.
		/// </summary>
		private static readonly object EventGetDataSource	= new object();
		/// <summary>
		/// Kept after Init so the DisplayIndexColumn setter can show or hide the column that is
		/// already in Columns.
		/// </summary>
		private TemplateColumn indexColumn;
		private Color HeadBackgroundColor = Color.FromName("#CAE2EB");
		private Color DefaultBorderColor = Color.FromName("#737373");
		private Color ItemBackColor = Color.FromName("#FFFFFF");
		private Color AlternatingItemBackColor = Color.FromName("#FAFAF9");
		private Unit  HeadHeight = Unit.Pixel(26);
		private ImageButton imgbtnGoto;
		private TextBox txtPageSize;
		private TextBox txtMaxReturn;
		private TextBox txtPageIndex;
		private Label lbPageIndex;
		private Label lbPageCount;
		private Label lbRecordCount;
		/// <summary>
		/// Null until RequireGenerateAttributes is first read or LoadViewState restores a saved
		/// collection.
		/// </summary>
		private NameValueCollection requireGenerateAttributes;
        private ResourcesCollection _resCollection;
        /// <summary>
        /// Set per request by the SearchKeyStr setter when the keyword changes, and never
        /// persisted. It makes SearchDataSource and GetDataSourceByExeSql restart at page 0 only in
        /// the request where the keyword changed.
        /// </summary>
        private bool refreshBySearchKey;
		#endregion

        #region	override Constructors & Destructors
        /// <summary>
        /// Constructs a KDGrid Object.
        /// </summary>
        public KDGrid()
		{
            _resCollection = new ResourcesCollection(typeof(KDGrid));
            _resCollection.Culture = HRResource.GetCultureInfo();

			// Paging stays on so the base grid pages the in-memory data, but its own pager is
			// hidden because RenderFootTable draws the navigation instead.
			this.PageSize					= DefaultPageSize;
			this.AllowPaging				= true;
			this.PagerStyle.Visible			= false;
			this.CssClass					= DefaultCssClass;
			this.Width						=Unit.Percentage(100);
			this.BorderColor				= DefaultBorderColor;
			this.Attributes.Add("bordercolor", "#737373");
			this.ItemStyle.BackColor		= ItemBackColor;
			this.AlternatingItemStyle.BackColor = AlternatingItemBackColor;
			this.HeaderStyle.BackColor		= HeadBackgroundColor;
			this.HeaderStyle.Height			= HeadHeight;
			this.imgbtnGoto					= new ImageButton();
			this.imgbtnGoto.ImageUrl		= "../images/btn_KDGridSure_1.gif";
			this.imgbtnGoto.ImageAlign		= ImageAlign.AbsMiddle;
			this.imgbtnGoto.Attributes.Add("border", "0");
			
			this.txtPageSize				= new TextBox();
			this.txtPageSize.CssClass		= "FlatTextBox";
			this.txtPageSize.Width			= Unit.Parse("30px");
			
			this.txtMaxReturn				= new TextBox();
			this.txtMaxReturn.CssClass		= "FlatTextBox";
			this.txtMaxReturn.Width			= Unit.Parse("30px");
			
			this.txtPageIndex				= new TextBox();
			this.txtPageIndex.CssClass		= "FlatTextBox";
			this.txtPageIndex.Width			= Unit.Parse("30px");
			
			this.lbPageIndex				= new Label();
			this.lbPageIndex.ForeColor		= Color.FromName("#0000ff");
			this.lbPageIndex.Text			= "0";
			this.lbPageCount				= new Label();
			this.lbPageCount.ForeColor		= Color.FromName("#0000ff");
			this.lbPageCount.Text			= "0";
			this.lbRecordCount				= new Label();
			this.lbRecordCount.ForeColor	= Color.FromName("#0000ff");
			this.lbRecordCount.Text			= "0";

			// The remaining wiring waits until Init so it happens once the control is part of the
			// page.
			this.Init += new EventHandler(this.KdGrid_Init);
		}

		private void KdGrid_Init(object sender, EventArgs e)
		{
			this.ItemCreated += new DataGridItemEventHandler(KDGrid_ItemCreated);
			this.SortCommand += new DataGridSortCommandEventHandler(KDGrid_Sort);
			this.Load += new EventHandler(this.KdGrid_Load);
			
			// The index column is inserted at position 0, so every declared column moves right by
			// one; code that addresses Columns or item Cells by index must count it. Its
			// visibility here uses the value known at Init, and later changes go through the
			// DisplayIndexColumn setter.
			this.indexColumn = BuildIndexColumn();
			this.indexColumn.Visible = this.DisplayIndexColumn;
			this.Columns.AddAt(0, this.indexColumn);
		}

		/// <summary>
		/// 生成自定义属性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KDGrid_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so they get no generated
			// attributes.
			int index = e.Item.ItemIndex;
			if(index == -1)
				return;
            for (int i = 0; i < RequireGenerateAttributes.Count; i++)
            {
                string s = RequireGenerateAttributes.GetKey(i);
                string v = RequireGenerateAttributes.Get(i);
				string attributeValue;
				// Each entry maps a client attribute name to a source. The marker "@@KeyField"
				// takes the row's value from DataKeys, and any other value is evaluated as a field
				// of the bound item. For example, RegisteRequireGenerateAttribute("deptid",
				// "DeptID") gives each row deptid="<DeptID value>". When items are recreated on
				// postback without binding, DataItem is null, so only key-based attributes are
				// written.
				switch(v)
				{
					case "@@KeyField":
						if(this.DataKeyField==null || this.DataKeyField.Length==0)
							continue;
						attributeValue = Convert.ToString(this.DataKeys[index]);
						break;
					default:
						if(e.Item.DataItem == null)
							continue;
						attributeValue = Convert.ToString(System.Web.UI.DataBinder.Eval(e.Item.DataItem, v));
						break;
				}
				e.Item.Attributes.Add(s, attributeValue);
			}
		}
		#endregion

		#region IPostBackDataHandler Members

		private void KdGrid_Load(object sender, EventArgs e)
		{
		}
		#endregion

		private void KDGrid_Sort(object sender, DataGridSortCommandEventArgs e)
		{
			// Clicking a column toggles its direction. With a stored ("Name","ASC"), a click on
			// Name gives DESC; with ("Name","DESC") it gives ASC. A click on any other column, or
			// a first sort, gives ASC.
			Pair pair = new Pair();
			pair.First =e.SortExpression;
			pair.Second ="ASC";
			
			Pair clPair = (Pair)this.ViewState["SortExpression"];
			if (clPair != null)
			{
				if (clPair.First.ToString()== pair.First.ToString())
				{
					if (clPair.Second.ToString()=="DESC")
					{
						pair.Second ="ASC";
					}
					else
					{
						pair.Second ="DESC";
					}
				}
				else
				{
					pair.Second ="ASC";
				}
			}

			// The Pair is kept in ViewState so it survives postbacks. The rebind applies it
			// through OnGetDataSource only when AutoSort is on; otherwise a GetDataSource handler
			// has to read SortExpression itself.
			this.ViewState["SortExpression"] = pair;
			this.DataBind();
		}

		/// <summary>
		/// Returns a text such as "Name DESC" that fits both DataView.Sort and an SQL ORDER BY, or
		/// an empty string when no sort has happened.
		/// </summary>
		public string SortExpression 
		{
			get
			{
				object sortExpression = this.ViewState["SortExpression"];
				if (sortExpression != null)
				{
					Pair pair = (Pair)sortExpression;
					return (string)pair.First + " " + (string)pair.Second;
				}
				return string.Empty;
			}
		}


		/// <summary>
		/// Record count from the last bind, kept in ViewState. It feeds the footer label and the
		/// page clamp that GetDataSourceByExeSql applies on the next request.
		/// </summary>
		private int SavedDatasourceCount
		{
			get
			{
				object o = this.ViewState["SavedDatasourceCount"];
				if(o != null)
				{
					return (int)o;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				this.ViewState["SavedDatasourceCount"] = value;
			}
		}

		#region Private Methods
		
		private TemplateColumn BuildIndexColumn()
		{
			TemplateColumn indexColumn = new TemplateColumn();
			indexColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
			indexColumn.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
			indexColumn.HeaderStyle.Wrap = false;
			indexColumn.ItemStyle.BackColor	= Color.FromName("#CAE2EB");
			indexColumn.ItemStyle.BorderStyle	= BorderStyle.Groove;
			indexColumn.ItemStyle.Width		= Unit.Parse("30px");
			indexColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
			indexColumn.HeaderText = HRResource.GetResource("序号","009009026400");//Resource的key为：009009026400
			indexColumn.ItemTemplate = BuildIndexColumnItemTemplate();
			return indexColumn;
		}

		private ITemplate BuildIndexColumnItemTemplate()
		{
			// CompiledTemplateBuilder calls BuildIndexColumnItemTemplateControl for every item,
			// and that method adds a HyperLink whose text is filled only when the item data-binds.
			ITemplate template = new CompiledTemplateBuilder(new BuildTemplateMethod(this.BuildIndexColumnItemTemplateControl));
			return template;
		}

		private void BuildIndexColumnItemTemplateControl(Control ctrl)
		{
			IParserAccessor accessor = (IParserAccessor) ctrl;
			
			HyperLink hyperLink = new HyperLink();
			hyperLink.DataBinding += new EventHandler(this.DataBindIndexColumnItemTemplateControl );

			accessor.AddParsedSubObject(hyperLink);
		}

		private void DataBindIndexColumnItemTemplateControl(object sender, EventArgs e)
		{
			HyperLink hyperLink = (HyperLink) sender;
			DataGridItem dataGridItem = (DataGridItem) hyperLink.BindingContainer;
			// Numbering runs on across pages. With PageSize 10, page index 2 and item index 3, the
			// text is 10*2+3+1 = 24.
			hyperLink.Text = Convert.ToString(PageSize * KDGridCurrentPageIndex + dataGridItem.ItemIndex + 1);
			if(this.DataKeyField!=null && this.DataKeyField.Length != 0)
			{
				// The itemid attribute lets client script find the record behind the number.
				hyperLink.Attributes.Add("itemid", Convert.ToString(System.Web.UI.DataBinder.Eval(dataGridItem.DataItem, this.DataKeyField)));
			}
		}

		#endregion


		#region Paint Methods

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// This runs after any rebind raised by postback events, so the labels and attributes
			// show the final page state. The 0-based pageIndex attribute differs from the 1-based
			// label.
			this.lbPageCount.Text					= this.KDGridPageCount.ToString();
			this.lbPageIndex.Text					= (this.KDGridCurrentPageIndex + 1).ToString();
			this.lbRecordCount.Text					= this.SavedDatasourceCount.ToString();
			this.Attributes.Add("pageSize",			this.PageSize.ToString());
			this.Attributes.Add("pageCount",		this.KDGridPageCount.ToString());
			this.Attributes.Add("pageIndex",		this.KDGridCurrentPageIndex.ToString());
			this.Attributes.Add("maxReturn",		this.MaxReturn.ToString());
			// These attributes are the fallback values that KDGrid_Refresh reads from the grid
			// element when a footer field is missing or unreadable.
			this.Attributes.Add("dataSourceCount",	this.SavedDatasourceCount.ToString());
			this.Attributes.Add("formName",			this.PageFormName);

			// The script and the form name must be in place before Render writes links that call
			// KDGrid_Refresh.
			RegisteScript();
		}
		
		protected override void Render(HtmlTextWriter output)
		{
			// The grid and its footer sit in a scrolling div, each in its own row of a layout
			// table.
			output.WriteLine("<div style=\"overflow:auto;height:100%;width:100%;\">");
			output.Write("<TABLE" );
			output.Write(" width=\"100%\"" );
			output.Write(" bgColor=\"transparent\"" );
			output.Write(" cellSpacing=\"0\"" );
			output.Write(" cellPadding=\"0\"" );
			output.Write(" border=\"0\"" );
			output.Write(">" );
			output.Write("<TR>");
			output.Write("<TD");
			output.Write(" vAlign=\"top\"" );
			output.Write(" align=\"left\"" );
			output.Write(">" );
			base.Render(output);
			output.Write("</TD>");
			output.Write("</TR>");
			output.Write("<TR>");
			output.Write("<TD");
			output.Write(" vAlign=\"top\"" );
			output.Write(" align=\"left\"" );
			output.Write(">" );
			if(this.ShowKDGridFooter)
				RenderFootTable(output);
			output.Write("</TD>");
			output.Write("</TR>");
			output.Write("</Table>");
			output.WriteLine("</div>");
		}
		
		private void RenderFootTable(HtmlTextWriter output)
		{
			output.Write("<TABLE" );
			output.Write(" width=\"100%\"" );
			output.Write(" cellSpacing=\"0\"" );
			output.Write(" cellPadding=\"0\"" );
			output.Write(" border=\"0\"" );
			output.Write(" bgcolor=\"transparent\"" );
			output.Write(">" );
			output.Write("<TR>");
			output.Write("<TD>");
			output.Write("<DIV align=\"right\">");
			output.Write("&nbsp;");
			output.Write(string.Format(HRResource.GetResource("共{0}行记录","009009050276"), this.lbRecordCount.Text) + "&nbsp;");
			// The first and previous links are disabled on page 0, and next and last are disabled
			// when the index equals KDGridPageCount-1. Each branch opens an anchor that the
			// following RenderEndTag closes.
			if(this.KDGridCurrentPageIndex==0)
			{
				output.AddAttribute("disabled", "disabled");
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<IMG src=\"../images/KDGrid_fpage_2.gif\" border=0 align=\"AbsMiddle\" />");
			}
			else
			{
				output.AddAttribute("href", this.Page.GetPostBackClientHyperlink(this, "GotoFirst"));
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<IMG src=\"../images/KDGrid_fpage_1.gif\" border=0 align=\"AbsMiddle\" />");
			}
			output.RenderEndTag();
			output.Write("&nbsp;");
			if(this.KDGridCurrentPageIndex==0)
			{
				output.AddAttribute("disabled", "disabled");
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<Image src=\"../images/KDGrid_upage_2.gif\" border=0 align=\"AbsMiddle\">");
			}
			else
			{
				output.AddAttribute("href", this.Page.GetPostBackClientHyperlink(this, "GotoPrevious"));
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<Image src=\"../images/KDGrid_upage_1.gif\" border=0 align=\"AbsMiddle\">");
			}
			output.RenderEndTag();
			output.Write("&nbsp;");
			output.AddAttribute("id", "txtChangePageIndex");
			// Shows "current/count", for example "3/7". The ChangePageIndex handler accepts either
			// that form or a bare number.
			output.AddAttribute("value", this.lbPageIndex.Text + "/" + this.lbPageCount.Text);
			output.AddAttribute("type", "text");
			output.AddAttribute("name", this.ClientID + "_PageIndex");
			output.AddAttribute("class", "FlatTextBox");
			output.AddAttribute("isFire", "false");
			output.AddAttribute("style", "width:60px");
			// A change posts back at once with "ChangePageIndex,<typed text>". isFire is set first
			// so the go button does not send a second postback for the same edit.
			output.AddAttribute("onchange", "this.isFire='true';" + GenerateEventScript("'ChangePageIndex,' + this.value"));
			output.AddAttribute("language", "javascript");
			output.RenderBeginTag(HtmlTextWriterTag.Input);
			output.Write("&nbsp;");
			if(this.KDGridCurrentPageIndex==this.KDGridPageCount - 1)
			{
				output.AddAttribute("disabled", "disabled");
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<Image src=\"../images/KDGrid_dpage_2.gif\" border=0 align=\"AbsMiddle\">");
			}
			else
			{
				output.AddAttribute("href", this.Page.GetPostBackClientHyperlink(this, "GotoNext"));
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<Image src=\"../images/KDGrid_dpage_1.gif\" border=0 align=\"AbsMiddle\">");
			}
			output.RenderEndTag();
			output.Write("&nbsp;");
			if(this.KDGridCurrentPageIndex==this.KDGridPageCount - 1)
			{
				output.AddAttribute("disabled", "disabled");
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<Image src=\"../images/KDGrid_epage_2.gif\" border=0 align=\"AbsMiddle\">");
			}
			else
			{
				output.AddAttribute("href", this.Page.GetPostBackClientHyperlink(this, "GotoLast"));
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write("<Image src=\"../images/KDGrid_epage_1.gif\" border=0 align=\"AbsMiddle\">");
			}
			output.RenderEndTag();
			output.Write("&nbsp;");
			output.Write(HRResource.GetResource("每页","009009026415"));//Resource的key为：009009026415
			output.AddAttribute("id", "txtChangePageSize");
			output.AddAttribute("value", this.PageSize.ToString());
			output.AddAttribute("type", "text");
			output.AddAttribute("name", this.ClientID + "_PageSize");
			output.AddAttribute("class", "FlatTextBox");
			output.AddAttribute("isFire", "false");
			output.AddAttribute("style", "width:30px");
			// Works like the page index box but sends "ChangePageSize,<typed text>", which
			// SetPageSize parses.
			output.AddAttribute("onchange", "this.isFire='true';" + GenerateEventScript("'ChangePageSize,' + this.value"));
			output.AddAttribute("language", "javascript");
			output.RenderBeginTag(HtmlTextWriterTag.Input);
			output.Write(HRResource.GetResource("行","009009026411") + " ");//Resource的key为：009009026411
			
			if(this.ShowSearchTextBox)
			{
				output.Write(HRResource.GetResource("搜索关键字：","009009026414") );//Resource的key为：009009026414
				// The search box has no onchange, so its text reaches the server only when the go
				// button calls KDGrid_Refresh.
				output.AddAttribute("id", "txtSearchKeyword");
				output.AddAttribute("value", this.SearchKeyStr.ToString());
				output.AddAttribute("type", "text");
				output.AddAttribute("name", this.ClientID + "_SeachKeyword");
				output.AddAttribute("class", "FlatTextBox");
				output.AddAttribute("isFire", "false");
				output.AddAttribute("style", "width:50px");
				output.AddAttribute("language", "javascript");
				output.RenderBeginTag(HtmlTextWriterTag.Input);
				output.Write("&nbsp;");
				output.Write("&nbsp;");
				output.Write("&nbsp;");
				output.Write("&nbsp;");
			}
			
			output.Write("&nbsp;");
			output.AddAttribute("type", "image");
			output.AddAttribute("src", "../images/KDGrid_goto_1.gif");
			output.AddAttribute("align", "AbsMiddle");
			output.AddAttribute("border", "0");
			output.AddAttribute("onmouseover", "this.src='../images/KDGrid_goto_2.gif';");
			output.AddAttribute("onmousedown", "this.src='../images/KDGrid_goto_2.gif';");
			output.AddAttribute("onmouseup", "this.src='../images/KDGrid_goto_1.gif';");
			output.AddAttribute("onmouseout", "this.src='../images/KDGrid_goto_1.gif';");
			// Unless a change postback is already under way, this posts all footer values through
			// KDGrid_Refresh. The return false stops the image input from also submitting the form
			// on its own.
			output.AddAttribute("onclick", "if(txtChangePageIndex.isFire == 'true' || txtChangePageSize.isFire == 'true' ) return false;KDGrid_Refresh('" + this.ClientID + "'); return false;");
			output.RenderBeginTag(HtmlTextWriterTag.Input);
			output.RenderEndTag();
			output.Write("<br>");
			output.Write("</DIV>");
			output.Write("</TD>");
			output.Write("</TR>");
			output.Write("</TABLE>");
		}

		private string GenerateLinkEventScript(string argument)
		{
			string script = this.Page.GetPostBackClientHyperlink(this, "@@@");
			script = script.Replace("'@@@'", argument);
			return script;
		}

		/// <summary>
		/// GetPostBackClientEvent yields a __doPostBack call with '@@@' as a quoted argument.
		/// Replacing the quoted placeholder with a script expression makes the browser evaluate,
		/// for example, 'ChangePageSize,' + this.value at event time instead of sending a fixed
		/// string.
		/// </summary>
		private string GenerateEventScript(string argument)
		{
			string script = this.Page.GetPostBackClientEvent(this, "@@@");
			script = script.Replace("'@@@'", argument);
			return script;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// 取得 DataSource 的数量
		/// </summary>
		public int DataSourceCount
		{
			get
			{
				// In in-memory mode the count comes from the bound object itself. In SQL mode it
				// comes from the cached field.
				if(this.DataSourceExeSql == string.Empty)
				{
					if(this.DataSource == null)
						throw new Exception("DataSource is null");
					if(this.DataSource is DataTable)
					{
						return ((DataTable)this.DataSource).Rows.Count;
					}
					else if(this.DataSource is DataView)
					{
						return ((DataView)this.DataSource).Count;
					}
					else if(this.DataSource is System.Collections.ICollection)
					{
						return ((System.Collections.ICollection)this.DataSource).Count;
					}
					throw new Exception("TODO");
				}
				else
				{
					// -1 means "not known yet". GetDataSourceByExeSql normally sets the field from
					// the procedure's row count output, so the separate COUNT query in
					// GetRecordAccount runs only when that has not happened.
					if(this._dataSourceCount == -1)
					{
						this._dataSourceCount = this.GetRecordAccount();
					}
					return this._dataSourceCount;
				}
			}
			set
			{
				this._dataSourceCount = value;
			}
		}
		#endregion

		#region IPostBackEventHandler Members
		private int _dataSourceCount = -1;
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			// Simple arguments come from the footer links. Comma-separated ones carry a command
			// and its values from the text boxes or KDGrid_Refresh.
			switch(eventArgument)
			{
				// A bare "Refresh" is accepted but leaves the grid unbound.
				case "Refresh":
					break;
				case "GotoNext":
					int p = this.KDGridCurrentPageIndex + 1;
					this.SetPageIndex(p);
					break;
				case "GotoPrevious":
					p = this.KDGridCurrentPageIndex - 1;
					this.SetPageIndex(p);
					break;
				case "GotoFirst":
					this.SetPageIndex(0);
					break;
				case "GotoLast":
					this.SetPageIndex(this.KDGridPageCount - 1);
					break;
				default:
				{
					string[] temp = eventArgument.Split(',');
					if(temp.Length > 1)
					{
						switch(temp[0])
						{
							case "ChangePageSize":
								this.SetPageSize(temp[1]);
								break;
							case "ChangePageIndex":
								int pageIndex = 0;
								// "3/7" gives index 2 and "5" gives 4. Text that int.Parse rejects
								// leaves the index at 0, which shows the first page.
								if(temp[1].IndexOf('/') >= 0)
								{
									string[] t = temp[1].Split('/');
									try
									{
										pageIndex = int.Parse(t[0]) - 1;
									}
									catch
									{
									}
								}
								else
								{
									try
									{
										pageIndex = int.Parse(temp[1]) - 1;
									}
									catch
									{
									}
								}
								this.SetPageIndex(pageIndex.ToString());
								break;
							case "ChangeMaxReturn":
								this.SetMaxReturn(temp[1]);
								break;
							case "Refresh":
								// KDGrid_Refresh sends
								// "Refresh,pageIndex,pageSize,maxReturn,keyword", with pageIndex
								// already 0-based. Only temp[4] is read as the keyword, so any
								// text after a further comma in the keyword is dropped.
								this.Refresh(temp[1], temp[2], temp[3], temp[4]);
								break;
							case "ChangeSeachKeyword":
								this.SearchKeyword		= temp[1];
								// The keyword is stored as typed and applied by OnGetDataSource
								// during the rebind.
								this.DataBind();
								break;
							default:
								throw new Exception("TODO: " + eventArgument);
						}
					}
					else
						throw new Exception("TODO: " + eventArgument);
					break;
				}
			}
		}
		#endregion
		
		#region private
		private void SetPageIndex(string pageIndex)
		{
			try
			{
				// Text that int.Parse rejects is ignored, and no rebind happens.
				this.SetPageIndex(int.Parse(pageIndex));
			}
			catch
			{
			}
		}
		
		private void SetPageIndex(int pageIndex)
		{
			// Clamps to the range [0, KDGridPageCount-1] before rebinding, so next or last on an
			// edge page stays put.
			if(pageIndex < 0)
				pageIndex = 0;
			if(pageIndex > this.KDGridPageCount - 1)
				pageIndex = this.KDGridPageCount - 1;
			int lastPageIndex	= this.KDGridCurrentPageIndex;
			this.KDGridCurrentPageIndex		= pageIndex;
			this.DataBind();
		}
		
		private void SetPageSize(string pageSize)
		{
			try
			{
				this.SetPageSize(int.Parse(pageSize));
			}
			catch
			{
			}
		}
		
		private void SetPageSize(int pageSize)
		{
			// The page index is not reset here. DataBind pulls it back into range: 25 rows on page
			// index 2 at size 10, switched to size 20, gives maxPage 25/20 = 1, so the index
			// becomes 1.
			this.PageSize		= pageSize;
			this.DataBind();
		}

		private void SetMaxReturn(int maxReturn)
		{
			// MaxReturn is only stored and sent to the client as an attribute before the rebind.
			this.MaxReturn		= maxReturn;
			this.DataBind();
		}

		private void SetMaxReturn(string maxReturn)
		{
			try
			{
				this.SetMaxReturn(int.Parse(maxReturn));
			}
			catch
			{
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// GetDataSoure 事件，当 DataSource == null 的情况下，需要取一个新的DataSource 的时候会被激活。
		/// </summary>
		public event EventHandler GetDataSource
		{
			add
			{
				this.Events.AddHandler(EventGetDataSource, value);
			}
			remove
			{
				this.Events.RemoveHandler(EventGetDataSource, value);
			}
		}
		#endregion

		#region On Events
		private void OnGetDataSource(EventArgs e)
		{
			// The handler runs first so page code can assign DataSource or set DataSourceExeSql
			// before the mode is chosen below.
			EventHandler handler1 = (EventHandler) this.Events[EventGetDataSource];
			if(handler1 != null)
			{
				handler1(this, e);
			}
			if(this.DataSource != null)
			{
				// In memory, sorting runs before searching. SortDataSource turns a DataTable into
				// a DataView, and SearchDataSource then sets RowFilter on that same view.
				if(this.AutoSort && this.SortExpression != null && this.SortExpression != string.Empty)
				{
					this.SortDataSource(); 
                }

				if(this.ShowSearchTextBox && this.SearchKeyword != null && this.SearchKeyword != string.Empty)
				{
					this.SearchDataSource(); 
				}
				return;
			}
			else if(this.DataSourceExeSql != string.Empty)
			{
				// In SQL mode the ORDER BY is rewritten into DataSourceExeSql first, and the
				// stored procedure then returns only the current page as the new DataSource.
				if(this.AutoSort  && this.SortExpression != null && this.SortExpression != string.Empty)
					this.GetDataSourceSortSQL();
				if(this.ShowSearchTextBox && this.SearchKeyword != null && this.SearchKeyword != string.Empty)
					this.GetDataSourceFilterSQL();

				this.DataSource = this.GetDataSourceByExeSql();
			}
		}
		#endregion

		#region DataBind
		public override void DataBind()
		{
			// On the first request, query string values can preset page size, page index and
			// MaxReturn, under the key names set by the *QueryStringKey properties.
			if(!this.Page.IsPostBack)
			{
				string s = this.Page.Request.QueryString[this.PageSizeQueryStringKey];
				if(s != null)
				{
					this.PageSize = int.Parse(s);
				}
				s = this.Page.Request.QueryString[this.PageIndexQueryStringKey];
				if(s != null)
				{
					this.KDGridCurrentPageIndex = int.Parse(s);
				}
				s = this.Page.Request.QueryString[this.MaxReturnQueryStringKey];
				if(s != null)
				{
					this.MaxReturn = int.Parse(s);
				}
			}
			// After this call DataSource and DataSourceCount are final for this bind.
			this.OnGetDataSource(EventArgs.Empty);
			// First clamp. With 25 rows and size 10, maxPage is 2, so an index of 5 becomes 2.
			int maxPage = DataSourceCount / this.PageSize;
			if(this.KDGridCurrentPageIndex > maxPage)
			{
                this.KDGridCurrentPageIndex = maxPage;
			}
			// Locating runs only on the first request, only with AllowLocate, only when no
			// explicit page index was given and only when a key field is set. LocateItemIndex
			// takes precedence over LocateItemId.
			if(!this.Page.IsPostBack && this.AllowLocate && this.Page.Request.QueryString[this.PageIndexQueryStringKey] == null && this.DataKeyField!=null && this.DataKeyField.Length!=0)
			{
				int location = 0;
				if(this.Page.Request.QueryString[this.LocationItemIndexQueryStringKey] != null)
				{
					location	= int.Parse(this.Page.Request.QueryString[this.LocationItemIndexQueryStringKey]);
				}
				else if(this.Page.Request.QueryString[this.LocationItemIdQueryStringKey] != null)
				{
					string locationItemId = this.Page.Request.QueryString[this.LocationItemIdQueryStringKey];
					if(locationItemId != null && locationItemId.Length > 0)
					{
						location	= this.GetLocationItemIndex(locationItemId);
					}
				}
				// A position of 23 at size 10 selects page 2 and selecteditemindex 3. An id that
				// is not found gives -1, which C# division turns into page 0 and remainder -1.
				this.KDGridCurrentPageIndex		= location / this.PageSize;
				this.Attributes.Remove("selecteditemindex");
				this.Attributes.Add("selecteditemindex", (location % this.PageSize).ToString());
			}
			int iCount = 0;
            // iCount is the page count rounded up: 25 rows at size 10 give 3 and 20 rows give 2.
            // With 0 rows it is 0, and the clamp below is skipped.
            if (DataSourceCount % this.PageSize == 0)
            {
                iCount = DataSourceCount / this.PageSize;
            }
            else
            {
                iCount = DataSourceCount / this.PageSize + 1;
            }
            if (this.KDGridCurrentPageIndex > iCount - 1 && iCount != 0)
            {
                this.KDGridCurrentPageIndex = iCount - 1;
            }
			if(this.DataSourceExeSql == string.Empty)
			{
				// Only in-memory mode computes the page count here, with a minimum of 1. In SQL
				// mode GetDataSourceByExeSql already set it from the procedure output.
				if(this.DataSourceCount % this.PageSize == 0)
				{
					int pgCount = this.DataSourceCount / this.PageSize;
					this.KDGridPageCount = pgCount == 0 ? 1 : pgCount;
				}
				else
				{
					this.KDGridPageCount = this.DataSourceCount / this.PageSize + 1;
				}
			}
			// Kept for the footer label and for the next request's clamp in GetDataSourceByExeSql.
			this.SavedDatasourceCount = this.DataSourceCount;
			base.DataBind();
		}

		/// <summary>
		/// 通过 ItemId 定位到具体是哪一项。
		/// </summary>
		/// <param name="locationItemId"></param>
		private int GetLocationItemIndex(string locationItemId)
		{
			int index = 0;
			// DataTable is tested first because it is not itself IEnumerable. DataView is tested
			// before the general branch so it can use its column indexer. In SQL mode DataSource
			// holds only the fetched page, so the result is a position within that page.
			if(this.DataSource is DataTable)
			{
				foreach(DataRow row in ((DataTable)this.DataSource).Rows)
				{
					if(row[this.DataKeyField].ToString() == locationItemId)
						return index;
					index++;
				}
			}
			else if(this.DataSource is DataView)
			{
				foreach(DataRowView rowView in ((DataView)this.DataSource))
				{
					if(rowView[this.DataKeyField].ToString() == locationItemId)
						return index;
					index++;
				}
			}
			else if(this.DataSource is System.Collections.IEnumerable)
			{
				foreach(object o in ((System.Collections.IEnumerable)this.DataSource))
				{
					if(locationItemId == Convert.ToString(System.Web.UI.DataBinder.Eval(o, this.DataKeyField)))
						return index;
					index++;
				}
			}
			else
				throw new Exception("TODO");
			return -1;
		}
		#endregion

		[Category("自定义属性"), DefaultValue(true), Description("是否显示列表的序号列")]
		public bool DisplayIndexColumn
		{
			get 
			{ 
				// Defaults to true when nothing is stored.
				object displayIndexColumnObject = this.ViewState["DisplayIndexColumn"];
				if(displayIndexColumnObject == null)
				{
					return true;
				}
				return (bool)displayIndexColumnObject;
			}
			set 
			{
                if (this.indexColumn != null)
                {
                   // 解决在页面布局的时候会导致控件出错的问题
                    this.indexColumn.Visible = value; 
                }
				this.ViewState["DisplayIndexColumn"] = value;
			}
		}

		#region 自定义属性
		[Category("自定义属性"), PersistenceMode(PersistenceMode.Attribute), DefaultValue(true), Description("是否允许当前操作点定位")]
		public bool AllowLocate
		{
			get
			{
				object locate = this.ViewState["AllowLocate"];
				// Defaults to true when nothing is stored.
				return locate == null || (bool)locate;
			}
			set
			{
				this.ViewState["AllowLocate"] = value;
			}
		}

		/// <summary>
		/// These key names choose which query string entries DataBind reads on the first request;
		/// each falls back to its constant when nothing is set.
		/// </summary>
		[Category("自定义属性"), DefaultValue(DefaultPageSizeQueryStringKey), Description("PageSize 的键名称")]
		public string PageSizeQueryStringKey
		{
			get 
			{ 
				object queryStringKeyObject = this.ViewState["PageSizeQueryStringKey"];
				if(queryStringKeyObject == null)
				{
					queryStringKeyObject = DefaultPageSizeQueryStringKey;
				}
				return (string)queryStringKeyObject;
			}
			set 
			{
				this.ViewState["PageSizeQueryStringKey"] = value;
			}
		}

		[Category("自定义属性"), DefaultValue(DefaultPageIndexQueryStringKey), Description("PageIndex 的键名称")]
		public string PageIndexQueryStringKey
		{
			get 
			{ 
				object queryStringKeyObject = this.ViewState["PageIndexQueryStringKey"];
				if(queryStringKeyObject == null)
				{
					queryStringKeyObject = DefaultPageIndexQueryStringKey;
				}
				return (string)queryStringKeyObject;
			}
			set 
			{
				this.ViewState["PageIndexQueryStringKey"] = value;
			}
		}

		[Category("自定义属性"), DefaultValue(DefaultLocationItemIdQueryStringKey), Description("LocationItemId 的键名称")]
		public string LocationItemIdQueryStringKey
		{
			get 
			{ 
				object queryStringKeyObject = this.ViewState["LocationItemIdQueryStringKey"];
				if(queryStringKeyObject == null)
				{
					queryStringKeyObject = DefaultLocationItemIdQueryStringKey;
				}
				return (string)queryStringKeyObject;
			}
			set 
			{
				this.ViewState["LocationItemIdQueryStringKey"] = value;
			}
		}

		[Category("自定义属性"), DefaultValue(DefaultLocationItemIndexQueryStringKey), Description("LocationItemIndex 的键名称")]
		public string LocationItemIndexQueryStringKey
		{
			get 
			{ 
				object queryStringKeyObject = this.ViewState["LocationItemIndexQueryStringKey"];
				if(queryStringKeyObject == null)
				{
					queryStringKeyObject = DefaultLocationItemIndexQueryStringKey;
				}
				return (string)queryStringKeyObject;
			}
			set 
			{
				this.ViewState["LocationItemIndexQueryStringKey"] = value;
			}
		}

		[Category("自定义属性"), DefaultValue(DefaultMaxReturnQueryStringKey), Description("MaxReturn 的键名称")]
		public string MaxReturnQueryStringKey
		{
			get 
			{ 
				object queryStringKeyObject = this.ViewState["MaxReturnQueryStringKey"];
				if(queryStringKeyObject == null)
				{
					queryStringKeyObject = DefaultMaxReturnQueryStringKey;
				}
				return (string)queryStringKeyObject;
			}
			set 
			{
				this.ViewState["MaxReturnQueryStringKey"] = value;
			}
		}

		public void RegisteRequireGenerateAttribute(string clientName, string fieldName)
		{
			this.RequireGenerateAttributes.Add(clientName, fieldName);
		}

		public NameValueCollection RequireGenerateAttributes
		{
			get
			{
				// Created on demand with the default itemid entry, which takes its value from
				// DataKeys.
				if(this.requireGenerateAttributes == null)
				{
					this.requireGenerateAttributes = new NameValueCollection();
					this.requireGenerateAttributes.Add("itemid", "@@KeyField");
				}
				return this.requireGenerateAttributes;
			}
		}

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState (savedState);
			// Replaces the field with the collection saved by SaveViewState. If nothing was saved,
			// the getter recreates the default.
			this.requireGenerateAttributes = (NameValueCollection)this.ViewState["RequireGenerateAttributes"];
		}

		protected override object SaveViewState()
		{
			// Must be stored before base.SaveViewState runs, or the collection would miss this
			// request's saved state.
			this.ViewState["RequireGenerateAttributes"] = this.requireGenerateAttributes;
			return base.SaveViewState();
		}
		#endregion

		[Category("自定义属性"), DefaultValue(500), Description("每次返回的最大记录数"), Browsable(false), PersistenceMode(PersistenceMode.Attribute)]
		public int MaxReturn
		{
			get 
			{
				// Stored under the ViewState key "MaxReturn", with 500 when nothing is stored.
				object maxReturn = this.ViewState[DefaultMaxReturnQueryStringKey];
				if(maxReturn != null)
				{
					return (int)maxReturn;
				}
				else
				{
					return 500;
				}
			}
			set 
			{ 
				this.ViewState[DefaultMaxReturnQueryStringKey] = value;
			}
		}

		[Browsable(false)]
		public bool ShowMaxReturnTextBox
		{
			get 
			{ 
				object showTextBox = this.ViewState["ShowMaxReturnTextBox"];
				return showTextBox == null || (bool)showTextBox;
			}
			set 
			{
				this.ViewState["ShowMaxReturnTextBox"] = value;
			}
		}

		public void Refresh(string pageIndex, string pageSize, string maxReturn, string seachKeyword)
		{
			try
			{
				// If any of the three numbers fails to parse, the catch rebinds with page 0, the
				// default size, 500 and no keyword.
				if(seachKeyword == "")
				this.Refresh(int.Parse(pageIndex), int.Parse(pageSize), int.Parse(maxReturn), string.Empty);
				else
					this.Refresh(int.Parse(pageIndex), int.Parse(pageSize), int.Parse(maxReturn),  seachKeyword);
			}
			catch
			{
				this.Refresh(0, DefaultPageSize, 500, string.Empty);
			}
		}

		public void Refresh(int pageIndex, int pageSize, int maxReturn, string seachKeyword)
		{
			// The keyword is applied only when the search box is shown. Setting SearchKeyStr flags
			// a changed keyword, which sends the rebind back to page 0.
			if(this.ShowSearchTextBox)
			{
				this.SearchKeyword		= seachKeyword;
				this.SearchKeyStr		= seachKeyword;
			}
			this.PageSize					= pageSize;
			this.KDGridCurrentPageIndex		= pageIndex;
			this.MaxReturn					= maxReturn;

			this.DataBind();
		}
		#region Script
		private void RegisteScript()
		{
			// The script is registered once per page under one key, so every grid shares
			// KDGrid_Refresh. The function finds fields by the gridId prefix and falls back to the
			// grid element's attributes. A field value is 1-based and has one subtracted, while
			// the pageIndex attribute is already 0-based.
			string script	= 
@"
<script language=javascript>
<!--
		function KDGrid_Refresh(gridId)
		{
			var theform = document.@@FormName;

			var pageIndex, pageSize, maxReturn, seachKeyword;
			try
			{
				var tempPageIndex = eval('theform.' + gridId + '_PageIndex.value');
				
				if(tempPageIndex.indexOf('/') >= 0 )
				{
					var tempArray = tempPageIndex.split('/');				
					
					pageIndex = parseInt(tempArray[0]) - 1;												
				}
				else
				{					
					pageIndex = parseInt(tempPageIndex) - 1;					
				}
			}
			catch(e)
			{
				pageIndex = eval(gridId + '.pageIndex');
			}
			finally
			{
			}

			try
			{
				pageSize = eval('theform.' + gridId + '_PageSize.value');
			}
			catch(e)
			{
				pageSize = eval(gridId + '.pageSize');
			}
			finally
			{
			}

			try
			{
				maxReturn = eval('theform.' + gridId + '_MaxReturn.value');
			}
			catch(e)
			{
				maxReturn = eval(gridId + '.maxReturn');
			}
			finally
			{
			}

	          try
			{
				seachKeyword = eval('theform.' + gridId + '_SeachKeyword.value');
			}
			catch(e)
			{
				seachKeyword = eval(gridId + '');
			}
			finally
			{
			}
			
			__doPostBack(gridId, 'Refresh,' + pageIndex + ',' + pageSize + ',' + maxReturn + ','+  seachKeyword);
		}
// -->
</script>
			";
			// The placeholder becomes the form name, so the script reads the fields as members of
			// that form.
			script = script.Replace("@@FormName", this.PageFormName);
			if(!this.Page.IsClientScriptBlockRegistered("KDGridScript"))
				this.Page.RegisterClientScriptBlock("KDGridScript", script);
		}
		#endregion
		
		[Browsable(false)]
		private string PageFormName
		{
			get
			{
				// Only the page's direct child controls are searched for the HtmlForm.
				foreach(Control control in this.Page.Controls)
				{
					if(control is HtmlForm)
						return ((HtmlForm)control).Name;
				}
				throw new Exception("Can not found the form.");
			}
		}

		#region 扩展属性
		[Category("扩展属性"), DefaultValue(true), Description("是否显示 KDGrid 的 Footer"), PersistenceMode(PersistenceMode.Attribute)]
		public bool ShowKDGridFooter
		{
			get 
			{ 
				object showTextBox = this.ViewState["ShowKDGridFooter"];
				// Defaults to true when nothing is stored.
				return showTextBox == null || (bool)showTextBox;
			}
			set 
			{
				this.ViewState["ShowKDGridFooter"] = value;
			}
		}

		[Category("扩展属性"), DefaultValue(false), Description("是否显示搜索输入框"), PersistenceMode(PersistenceMode.Attribute)]
		public bool ShowSearchTextBox
		{
			get 
			{ 
				object showSearchTextBox = this.ViewState["ShowSearchTextBox"];
				// Defaults to false, so search stays off until it is enabled.
				return showSearchTextBox != null && (bool)showSearchTextBox;
			}
			set 
			{
                this.ViewState["ShowSearchTextBox"] = value;
			}
		}

		[Browsable(false), DefaultValue("")]
		public string SearchKeyword
		{
			get 
			{ 
				object keyword = this.ViewState["SearchKeyword"];
				if(keyword != null)
				{
					return (string)keyword;
				}
				return string.Empty;
			}
			set  
			{ 
				this.ViewState["SearchKeyword"] = value;
			}
		}
		
		public string SearchKeyStr
		{
			get 
			{ 
				object keyword = this.ViewState["SearchKeyStr"];
				if(keyword != null)
				{
					return (string)keyword;
				}
				return string.Empty;
			}
			set  
			{
				// The old value is compared before storing it. On a fresh grid the stored value is
				// null, so even setting an empty keyword counts as a change.
				if((string)this.ViewState["SearchKeyStr"] != value)
					this.refreshBySearchKey = true;
				this.ViewState["SearchKeyStr"] = value;
			}
		}
        /// <summary>
        /// 当设置自动排序及设置了DataField为服务器上可执行Sql时,可以使用SortExpression属性重载修改SQL，实现自动排序
        /// </summary>
		[Category("扩展属性"), DefaultValue(false), Description("是否自动排序"), PersistenceMode(PersistenceMode.Attribute)]
		public bool AutoSort
		{
			get 
			{ 
				object autoSort = this.ViewState["AutoSort"];
				// Defaults to false, so sorting is applied only when it is enabled.
				return autoSort != null && (bool)autoSort;
			}
			set 
			{
				this.ViewState["AutoSort"] = value;
			}
		}

		private void SortDataSource()
		{
			// A DataTable is wrapped in a new DataView that replaces DataSource, while an existing
			// DataView is sorted in place. Other source types stay unsorted.
			if(this.DataSource is DataTable)
			{
				DataTable dt = (DataTable)this.DataSource;
				DataView dv = new DataView(dt);
				dv.Sort = this.SortExpression;
				this.DataSource = dv;
				return;
			}
			else if(this.DataSource is DataView)
			{
				DataView dv = (DataView)this.DataSource;
				dv.Sort = this.SortExpression;
			}
		}

		private void SearchDataSource()
		{
			try
			{
                if (this.DataSource is DataTable)
                {
                    DataTable dt = (DataTable)this.DataSource;
                    DataView dv = new DataView(dt);
                    // The keyword is used as a DataView RowFilter expression, for example "Name
                    // LIKE 'A%'". An expression the view rejects is swallowed by the empty catch.
                    dv.RowFilter = this.SearchKeyword;
                    this.DataSource = dv;
                }
                else if (this.DataSource is DataView)
                {
                    DataView dv = (DataView)this.DataSource;
                    dv.RowFilter = this.SearchKeyword;
                }
			}
			catch
			{
			}
			// After filtering, SearchKeyword takes the value last typed into the search box.
			this.SearchKeyword = this.SearchKeyStr;

            if (this.refreshBySearchKey)//如果搜索有改变，从第1页开始显示
            {

                // This resets only when the keyword changed in this request, because
                // refreshBySearchKey is not persisted.
                KDGridCurrentPageIndex = 0;
            }

		}
		#endregion
		#region 自定义属性
		[Browsable(false)]
		public string DataSourceExeSql
		{
			get 
			{ 
				// A null or empty value both mean in-memory mode, and any other text switches the
				// grid to SQL mode.
				if(this.ViewState["DataSourceExeSql"] != null && this.ViewState["DataSourceExeSql"].ToString() != string.Empty)
					return this.ViewState["DataSourceExeSql"].ToString();
				return string.Empty;
			}
			set
			{
				this.ViewState["DataSourceExeSql"] = value;
			}
		}
		
		[PersistenceMode(PersistenceMode.Attribute)]
		public int KDGridPageCount
		{
			get 
			{ 
				if(this.ViewState["KDGridPageCount"] != null && this.ViewState["KDGridPageCount"].ToString() != string.Empty)
					return int.Parse(this.ViewState["KDGridPageCount"].ToString());
				return 0;
			}
			set
			{
				this.ViewState["KDGridPageCount"] = value;
			}
		}

		[PersistenceMode(PersistenceMode.Attribute)]
		public int KDGridCurrentPageIndex
		{
			get 
			{ 
				// A stored index wins. Without one, SQL mode starts at 0 and in-memory mode falls
				// back to the base grid's index.
				if(this.ViewState["KDGridCurrentPageIndex"] != null && this.ViewState["KDGridCurrentPageIndex"].ToString() != string.Empty)
					return int.Parse(this.ViewState["KDGridCurrentPageIndex"].ToString());
				if(this.DataSourceExeSql != "")
					return 0;
				return base.CurrentPageIndex;
			}
			set
			{
				this.ViewState["KDGridCurrentPageIndex"] = value;
				// In SQL mode the base index is left alone, because the rows returned are already
				// the requested page.
				if(this.DataSourceExeSql == string.Empty)
					base.CurrentPageIndex		= int.Parse(this.ViewState["KDGridCurrentPageIndex"].ToString());
			}
		}
		#endregion

		#region 获取DataSource
		private void GetDataSourceSortSQL()
		{
            //先把Order By 去除
            int fPos= this.DataSourceExeSql.ToLower().IndexOf("order by");
            if(fPos!=-1)
            this.DataSourceExeSql=DataSourceExeSql.Substring(0,fPos)+ " ORDER BY "+SortExpression;
            else
            this.DataSourceExeSql = this.DataSourceExeSql + " ORDER BY " + this.SortExpression;

		}

		private void GetDataSourceFilterSQL()
		{
		}

		private int GetRecordAccount()
		{
            string sql = this.DataSourceExeSql;
            sql = sql.ToUpper();
            //先把OrderBy去除代码可以进行行数统计
            //否则会引起SqlServer的语法(未启用TOP，ORDER BY子句在视图、内联函数、派生表和子查询中无效)错误
			sql="SELECT COUNT(*) FROM (" + sql;
		// "SELECT * FROM T ORDER BY X" becomes "SELECT COUNT(*) FROM (SELECT * FROM T) a". The
		// Substring end of iIndex-1 also drops the character before ORDER BY.
		int iIndex=sql.IndexOf("ORDER BY");
			if(iIndex!=-1)
			sql=sql.Substring(0,iIndex-1);
			sql=sql+") a";
			
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, new IDbDataParameter[0]), 0);
		}

		private DataTable GetDataSourceByExeSql()
		{
			Stubs.OleDb.OleDbParameter execsql_param = new Stubs.OleDb.OleDbParameter("@ExecSql", System.Data.OleDb.OleDbType.VarWChar);
			execsql_param.Direction		= ParameterDirection.Input;
			execsql_param.Value				= this.DataSourceExeSql;

            // The clamp uses the previous bind's count. With 30 saved rows at size 10, page is 3
            // and count 0, so an index of 3 or more becomes 2. With 25 rows, page is 2 and count
            // 5, so an index of 2 or more becomes 2.
            int page = this.SavedDatasourceCount / this.PageSize;
            int count = this.SavedDatasourceCount % this.PageSize;
            if (this.refreshBySearchKey)
            {
                this.KDGridCurrentPageIndex = 0;
            }
            else if (this.KDGridCurrentPageIndex >= page)
            {
                if (count == 0 && page > 0)
                    this.KDGridCurrentPageIndex = page - 1;
                else
                    this.KDGridCurrentPageIndex = page;
            }
			Stubs.OleDb.OleDbParameter currentPage_Param = new Stubs.OleDb.OleDbParameter("@CurrentPage", System.Data.OleDb.OleDbType.Integer);
			currentPage_Param.Direction		= ParameterDirection.Input;
			// The procedure takes a 1-based page number, hence the +1.
			currentPage_Param.Value			= this.KDGridCurrentPageIndex + 1;

			Stubs.OleDb.OleDbParameter pageSize_Param = new Stubs.OleDb.OleDbParameter("@PageSize", System.Data.OleDb.OleDbType.Integer);
			pageSize_Param.Direction		= ParameterDirection.Input;
			pageSize_Param.Value			= this.PageSize;

			Stubs.OleDb.OleDbParameter pageCount_Param = new Stubs.OleDb.OleDbParameter("@PageCount", System.Data.OleDb.OleDbType.Integer);
			pageCount_Param.Direction		= ParameterDirection.Output;

			Stubs.OleDb.OleDbParameter pageRowCount_Param = new Stubs.OleDb.OleDbParameter("@PageRowCount", System.Data.OleDb.OleDbType.Integer);
			pageRowCount_Param.Direction		= ParameterDirection.Output;

			Stubs.OleDb.OleDbDataAdapter adpter	= null;
			DataSet ds									= null;
			using(Stubs.OleDb.OleDbConnection conn = DbUtils.GetConnection(Isolation.ReadCommitted))
			{
				try
				{
					ds										= new DataSet();
					System.Data.IDbCommand command			= conn.CreateCommand();
					command.CommandText						= "p_HR_SplitPage";
					command.CommandType						= System.Data.CommandType.StoredProcedure;
					//添加解决执行postgrelsql时命令超时问题;
                    command.CommandTimeout                  = 0;

					command.Parameters.Add(execsql_param);
					command.Parameters.Add(currentPage_Param);
					command.Parameters.Add(pageSize_Param);
					command.Parameters.Add(pageCount_Param);
					command.Parameters.Add(pageRowCount_Param);
					adpter									= new Stubs.OleDb.OleDbDataAdapter((Stubs.OleDb.OleDbCommand)command);
					adpter.Fill(ds);
					adpter.Dispose();
					command.Dispose();
					// The output parameters are read only after Fill has consumed the results. A
					// reported page count of 0 becomes 1, matching the in-memory minimum.
					this.KDGridPageCount					= DbUtils.GetInt32Value(pageCount_Param.Value, 0);
					if(this.KDGridPageCount == 0)
						this.KDGridPageCount				= 1;
					this.DataSourceCount					= DbUtils.GetInt32Value(pageRowCount_Param.Value, 0);
					// When the procedure returns more than one result set, the page rows are taken
					// from the second one.
					if(ds.Tables.Count > 1)
					{
						return ds.Tables[1];
					}
					else
						return ds.Tables[0];
				}
				catch(Exception ex)
				{
					// The message is prefixed with the procedure name so the failing call shows in
					// the error text.
					throw new Exception("p_HR_SplitPage:" + ex.Message);
				}
				finally
				{
					conn.Dispose();
				}
			}
		}
		#endregion
	}
}
