/*
 * Lists information tables and the fields that can be displayed from them, in two DataGrids. On
 * the first request the page localizes the grid headers and styles both grids. It binds dgTable to
 * the tables of one fixed TableCategory, leaving out one fixed table, and binds dgField to that
 * left-out table's fields that carry a given field category. When lbtbcheck is clicked, the
 * checked rows of dgTable (restored on postback, since dgTable is bound only on first load) are
 * turned back into tables through their DataKeys, and dgField is rebound from the fixed table plus
 * every checked table.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	///SelectDataTable 的摘要说明。
	/// </summary>
	public class SelectDataTable : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.DataGrid dgTable;
		protected System.Web.UI.WebControls.DataGrid dgField;
		protected System.Web.UI.WebControls.LinkButton lbtbcheck;

		#region InitialGrid
		/// <summary>
		/// Sets only columns 1 and 2 of each grid, so each grid's markup must define at least three
		/// columns or the indexer throws.
		/// </summary>
		private void InitialGrid()
		{
			this.dgTable.Columns[1].HeaderText=HRResource.GetResource("选择","009019028174");

			this.dgTable.Columns[2].HeaderText=HRResource.GetResource("信息表名称","009019028346");

			this.dgField.Columns[1].HeaderText=HRResource.GetResource("选择","009019028174");

			this.dgField.Columns[2].HeaderText=HRResource.GetResource("显示字段","009019028215");
		}
		#endregion
		/// <summary>
		///页面加载时执行
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HrWebUIV92.HumanManage.SelectDataTable));
			// Binding happens only on the first request; on postback dgTable keeps its rows, so
			// the click handler can still read their checkboxes and keys.
			if(!Page.IsPostBack)
			{
				this.InitialGrid();
				this.DataGrid_InitStyle();
				this.dgTable_Init();
			}
		}
		/// <summary>
		/// Both grids get identical styling, so a change to one block usually belongs in the other
		/// too.
		/// </summary>
		private void DataGrid_InitStyle()
		{
			this.dgTable.PagerStyle.Visible=false;
			this.dgTable.CssClass="solidborder datalist content";
			this.dgTable.BorderColor=Color.FromName("#ACACC8");
			this.dgTable.BorderWidth=new System.Web.UI.WebControls.Unit("1px");
			this.dgTable.HorizontalAlign=HorizontalAlign.Center;
			this.dgTable.HeaderStyle.CssClass="DataListTitle";
			this.dgTable.CellPadding=0;
			this.dgTable.CellSpacing=0;

			this.dgField.PagerStyle.Visible=false;
			this.dgField.CssClass="solidborder datalist content";
			this.dgField.BorderColor=Color.FromName("#ACACC8");
			this.dgField.BorderWidth=new System.Web.UI.WebControls.Unit("1px");
			this.dgField.HorizontalAlign=HorizontalAlign.Center;
			this.dgField.HeaderStyle.CssClass="DataListTitle";
			this.dgField.CellPadding=0;
			this.dgField.CellSpacing=0;
		}
		private void dgTable_Init()
		{
			// The extendId table is kept out of the selectable list but always supplies fields,
			// both here and in the click handler.
			System.Guid extendId=new System.Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}");
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableCollection dt=new TableCollection();
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableCategory tableCategory=new TableCategory(new System.Guid("{FA7012BF-4666-4067-B891-CA73AB11721B}"));
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table extendTable=new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(extendId); 		
			//先过滤不要DataSource数据源需要的表信息表
			dt=tableCategory.Tables;
			dt.Remove(extendTable);
			this.dgTable.DataSource=dt;
			// Keys are the table IDs; the click handler parses them back into a Guid to rebuild
			// each checked Table.
			this.dgTable.DataKeyField="ID";
			this.dgTable.DataBind();
			int i = 0;
			foreach(System.Web.UI.WebControls.DataGridItem item in this.dgTable.Items)
			{
				item.Height = new System.Web.UI.WebControls.Unit("20px");
				item.Attributes.Add("itemid",this.dgTable.DataKeys[item.ItemIndex].ToString());
				// i counts rows from 0, so the 2nd, 4th, … rows (i = 1, 3, …) get the alternate
				// style.
				if(i%2 != 0)
				{
					item.CssClass="alterColor";
				}
				i++;
			}
			{
				// Before anything is checked, the field grid shows only the extend table's fields.
				Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableCollection tc=new TableCollection();
				tc.Add(extendTable);
				this.dgField_Init(tc);
			}
		}
		/// <summary>
		/// Collects the fields of every table in tc, in collection order, that have a category
		/// whose ID equals cateId, then binds and styles dgField like dgTable. An empty tc gives an
		/// empty grid.
		/// </summary>
		private void dgField_Init(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableCollection tc)
		{
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFieldCollection fieldlist=new TableFieldCollection();
			System.Guid cateId=new System.Guid("{C1EAFDCA-532A-4367-9C9A-0FED93BC6FCB}");
			TableFieldCollection categorylist=null;
			//根据表集合获得字段集合
			for(int i=0;i<tc.Count;i++)
			{
				Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table t=tc[i];
				TableFieldCollection fields=t.Fields;
				foreach(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField f in fields)
				{
					//获得字段
					categorylist=f.Categories;
					foreach(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFieldCategory fieldcate in categorylist)
					{
						// Fields without this category are not listed.
						if(fieldcate.ID==cateId)
						{
							fieldlist.Add(f);
						}
					}
				}
			}
			
			this.dgField.DataSource=fieldlist;
			this.dgField.DataKeyField="ID";
			this.dgField.DataBind();
			{
				int j=0;
				foreach(System.Web.UI.WebControls.DataGridItem item in this.dgField.Items)
				{
					item.Height = new System.Web.UI.WebControls.Unit("20px");
					// Exposes the field's key on the rendered row as an itemid attribute.
					item.Attributes.Add("itemid",this.dgField.DataKeys[item.ItemIndex].ToString());
					if(j%2 != 0)
					{
						item.CssClass="alterColor";
					}
					j++;
				}
			}
		}
	/// <summary>
	/// lbtbcheck 点击事件处理
	/// </summary>
		protected void cbltable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableCollection dtfield=new TableCollection();
			System.Guid extendId=new System.Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}");
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table extendTable=new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(extendId); 		
			// Added first, so the extend table's fields come before those of any checked table.
			dtfield.Add(extendTable);
			//此控件回传表格中选择的表
			for(int j=0;j<this.dgTable.Items.Count;j++)
			{
				System.Web.UI.WebControls.DataGridItem dg=this.dgTable.Items[j];
				// The table template column must contain a CheckBox with ID chkt, or the cast
				// result is null and Checked throws.
				System.Web.UI.WebControls.CheckBox cbox=(System.Web.UI.WebControls.CheckBox)dg.FindControl("chkt");
				if(cbox.Checked)
				{
					// Items[j] and DataKeys[j] line up by row index.
					System.Guid tableId=new System.Guid(this.dgTable.DataKeys[j].ToString());
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table table=new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableId); 		
					dtfield.Add(table);
				}
			}
			this.dgField_Init(dtfield);
		}

		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and Click handlers are attached
		/// before those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbtbcheck.Click += new System.EventHandler(this.cbltable_SelectedIndexChanged);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("重置", "009019032454");

		}
		#endregion
    }
}
