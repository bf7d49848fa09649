/*
 * Builds an HTML table that lists the rows of one fixed business table whose position field
 * matches the PositionID request parameter, and can delete the rows the user has checked. The
 * constructor hooks Init, Init hooks Load, and Load registers the control for postback data.
 * CreateChildControls fills the shared tbInfo field with a header row and one row per data record.
 * Sorting reads the shared sort field. DeleteSelected works on the rows that CreateChildControls
 * built, so it does nothing until they exist.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Drawing;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace Kingdee.ERP.HRMS.WebControls
{
    public class ToolbarButton
    {
        
    }
    /// <summary>
    /// ToolboxData supplies the markup inserted from the designer toolbox; ParseChildren(false)
    /// makes nested markup become child controls rather than property settings.
    /// </summary>
    [
        ToolboxData("<{0}:PositionMultiViewerControl runat=server></{0}:PositionMultiViewerControl>"),
        DefaultProperty("Text"),
        ParseChildren(false, "PositionMultiViewerControl")
        ]
    public class PositionMultiViewerControl : Control, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
    {
        /// <summary>
        /// Stays null until CreateChildControls runs; DeleteSelected returns early in that case.
        /// </summary>
        private System.Web.UI.WebControls.Table tbInfo;
        /// <summary>
        /// Identifies the one business table that both CreateChildControls reads from and
        /// DeleteSelected deletes from.
        /// </summary>
        private static readonly Guid infoTableID = new Guid("C645DE4E-FCF5-47A8-83A7-CB30660D21A4");

        [
        Category("Appearance"),
        DefaultValue(""),
        Bindable(true)]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        private string text;
        /// <summary>
        /// 排序的方式
        ///取值：desc，asc
        /// </summary>
        private string sort = "desc";
        /// <summary>
        /// Only Init is subscribed here, so the order is Init, then Load, then the postback
        /// registration.
        /// </summary>
        public PositionMultiViewerControl()
        {
            Init += new System.EventHandler(this.PositionMultiViewerControl_Init);
        }

        private void PositionMultiViewerControl_Init(object sender, System.EventArgs e)
        {
            Load += new System.EventHandler(this.PositionMultiViewerControl_Load);
        }

        private void PositionMultiViewerControl_Load(object sender, System.EventArgs e)
        {
            // Makes the page call LoadPostData on every postback even when no posted form field
            // carries this control's name.
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// Changes the startTime ordering used at data binding; it has an effect only if it runs
        /// before CreateChildControls reads sort.
        /// </summary>
        public void btn_onclick(object sender, EventArgs e)
        {
            sort = "asc";
        }

        protected override void CreateChildControls()
        {
            //在改控件中不要的要显示的列包括ID、PositionID
            tbInfo = new System.Web.UI.WebControls.Table();
            this.Controls.Add(tbInfo);
            tbInfo.CssClass = "solidborder reportTable content";
            tbInfo.GridLines = GridLines.Both;
            tbInfo.BorderColor = System.Drawing.Color.FromName("#9e9e9e");
            tbInfo.Attributes.Add("onrowselected", "f_domodify();");
            Guid tableID = infoTableID;
            // new Guid throws if PositionID is absent or not in GUID form, so the page must always
            // pass it.
            Guid positionID = new Guid(Page.Request.Params["PositionID"]);
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table t = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableID);

            // The position field is looked up by display name, then by the system name
            // "PositionID", then by the system name "职位ID"; the first match wins, and with no
            // match the table is rejected as an invalid organization unit info table.
            TableField f = t.GetField("职位ID");
            if (f == null)
            {
                f = t.GetFieldBySysName("PositionID");
            }
            if (f == null)
            {
                f = t.GetFieldBySysName("职位ID");
            }
            if (f == null)
            {
                throw new Exception("不合法的组织单元信息表");
            }



            FieldValue rowphrase = new FieldValue(f, positionID);

            // Header row; its first blank cell sits above the row-number column.
            TableRow tr = new TableRow();
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("38px");
            TableCell td = new TableCell();
            td.BorderWidth = new Unit("1px");
            td.Text = "&nbsp;";
            tr.Cells.Add(td);
            CheckBox cb;
            TableFieldCollection fields;
            //取得字段显示分类,默认为个人信息查看字段的字段
            TableFieldCategory tfc = TableFieldCategory.GetTableFieldCategory("个人信息查看字段");
            //取得是否显示全部字段
            bool DisplayAll = false;
            // bool.Parse accepts only "true" or "false" in any case, so "True" shows all fields
            // while "1" or "yes" falls back to the category fields.
            string DisplyProp = Page.Request.QueryString["DisplayAll"];
            if (DisplyProp != null)
            {
                try
                {
                    DisplayAll = bool.Parse(DisplyProp.ToLower());
                }
                catch
                {
                    DisplayAll = false;
                }
            }
            if (DisplayAll == false)
            {
                fields = t.GetFields(tfc);
            }
            else
            {
                fields = t.Fields;
            }
            //记录，主要为从view.aspx.cs中传递字段总数，方便删除的实现

            tbInfo.Attributes.Add("fieldsCount", t.GetFields(tfc).Count.ToString());
            tbInfo.Attributes.Add("id", this.ClientID);
            foreach (TableField tf in fields)
            {
                // The same ID and PositionID test in the data loop keeps the data cells lined up
                // with these header cells.
                if (tf.SysName == "ID" || tf.SysName == "PositionID")
                {
                }
                else
                {
                    td = new TableCell();
                    td.BorderWidth = new Unit("1px");
                    td.Text = HttpUtility.HtmlEncode(tf.Name);
                    tr.Cells.Add(td);
                }
            }
            //删除
            bool DisplayCheckBox = true;
            {
                // Missing or unparsable values leave the checkbox column on; only "false" in any
                // case turns it off.
                string tmp = Page.Request.QueryString["DisplayCheckBox"];
                if (tmp != null)
                {
                    try
                    {
                        DisplayCheckBox = bool.Parse(tmp.ToLower());
                    }
                    catch
                    {
                        DisplayCheckBox = true;
                    }
                }
            }
            if (DisplayCheckBox)
            {
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = "选择";
                tr.Cells.Add(td);
            }
            tbInfo.Rows.Add(tr);

            DataTable dt = t.GetData(rowphrase);
            DataRow[] drs;
            try
            {
                // Orders by startTime in the direction held by sort; if Select throws, for example
                // because the table has no startTime column, the rows are taken unsorted.
                drs = dt.Select("", "startTime " + sort);
            }
            catch
            {
                drs = dt.Select();
            }
            // Each row starts with a 1-based number cell, so the third record shows "3".
            for (int i = 0; i < drs.Length; i++)
            {
                DataRow dr = drs[i];
                tr = new TableRow();
                tr.Height = new Unit("19px");
                tr.BorderColor = System.Drawing.Color.FromName("#bfbfbf");
                // The row ID carries the record's ID, which DeleteSelected parses back into a
                // Guid.
                tr.ID = dr["ID"].ToString();


                tr.Attributes.Add("itemID", dr["ID"].ToString());
                td = new TableCell();
                td.BorderWidth = new Unit("1px");
                td.Text = (i + 1).ToString();
                tr.Cells.Add(td);
                foreach (TableField tf in fields)
                {
                    if (tf.SysName == "ID" || tf.SysName == "PositionID")
                    {
                        continue;
                    }
                    // Reference fields show the referenced record's display value rather than the
                    // stored key.
                    if (tf.RefField != null)
                    {
                        FieldValue v = new FieldValue(tf, dr[tf.SysName]);

                        td = new TableCell();
                        td.BorderWidth = new Unit("1px");
                        // With no display text the cell gets &nbsp;, so it still draws its border.
                        if (v.RefDisplayValue != null)
                        {
                            td.Text = HttpUtility.HtmlEncode(v.RefDisplayValue.ToString());
                        }
                        else
                        {
                            td.Text = "&nbsp;";
                        }
                        tr.Cells.Add(td);
                    }
                    else
                    {
                        td = new TableCell();
                        td.BorderWidth = new Unit("1px");
                        // The text "true" in any case shows as 是 (yes); any other value, DBNull
                        // included, shows as 否 (no).
                        if (tf.DataType == SqlDbType.Bit)
                        {
                            string tmp = dr[tf.SysName].ToString().ToLower();
                            td.Text = tmp == "true" ? "是" : "否";
                        }
                        else if (tf.DataType == SqlDbType.DateTime || tf.DataType == SqlDbType.SmallDateTime)
                        {
                            if (dr[tf.SysName] != null && !Convert.IsDBNull(dr[tf.SysName]))
                            {
                                try
                                {
                                    DateTime dtTmp = (DateTime)dr[tf.SysName];
                                    // DateTime.MinValue and 1900-01-01 count as empty and show as
                                    // a blank cell; other dates use the current culture's short
                                    // date format.
                                    if (dtTmp != DateTime.MinValue && dtTmp != DateTime.Parse("1900-1-1"))
                                    {
                                        td.Text = dtTmp.ToShortDateString();
                                    }
                                    else
                                    {
                                        td.Text = "&nbsp;";
                                    }
                                }
                                catch
                                {
                                    // If the value is not a DateTime, its raw text is shown
                                    // HTML-encoded instead.
                                    td.Text = HttpUtility.HtmlEncode(dr[tf.SysName].ToString());
                                }
                            }
                            else
                            {
                                td.Text = "&nbsp;";
                            }
                        }
                        else
                        {
                            td.Text = HttpUtility.HtmlEncode(dr[tf.SysName].ToString());
                        }
                        tr.Cells.Add(td);
                    }
                }
                // The checkbox goes in the last cell because DeleteSelected reads the last cell of
                // each row.
                if (DisplayCheckBox)
                {
                    td = new TableCell();
                    td.BorderWidth = new Unit("1px");
                    cb = new CheckBox();
                    td.Controls.Add(cb);
                    tr.Cells.Add(td);
                }
                tbInfo.Rows.Add(tr);
            }
        }

        /// <summary>
        /// Walks from the last row down to index 1 so that row 0, the header, is skipped, and so
        /// that RemoveAt only shifts rows already visited. For example, with rows 0 to 3, removing
        /// row 3 leaves rows 1 and 2 where they were. The method expects the checkbox column to be
        /// present, because it casts the first control of the last cell to CheckBox.
        /// </summary>
        public void DeleteSelected()
        {
            if (tbInfo == null)
            {
                return;
            }
            for (int i = tbInfo.Rows.Count - 1; i > 0; i--)
            {
                Guid rowId = new Guid(tbInfo.Rows[i].ID);
                TableCell tc = tbInfo.Rows[i].Cells[this.tbInfo.Rows[i].Cells.Count - 1];
                CheckBox cb = (CheckBox)tc.Controls[0];
                if (cb.Checked)
                {
                    Guid tableID = infoTableID;
                    Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table t = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableID);
                    // The record is deleted in storage first and then removed from the rendered
                    // table.
                    t.DeleteRow(rowId);
                    tbInfo.Rows.RemoveAt(i);
                }
            }
        }


        #region IPostBackDataHandler Members

        /// <summary>
        /// Returning true makes the page call RaisePostDataChangedEvent next, and that method does
        /// nothing.
        /// </summary>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
        {

            return true;

        }


        #endregion

        #region IPostBackEventHandler Members

        public void RaisePostBackEvent(string eventArgument)
        {

        }

        #endregion

        #region IPostBackDataHandler Members


        public virtual void RaisePostDataChangedEvent()
        {

        }

        #endregion
    }
}
