/*
 * Declares a toolbar control that takes part in page postback handling, plus an empty
 * ToolbarCheckButton class. Toolbar_Load registers the control with the page so it joins postback
 * data loading. Its postback handlers do nothing beyond reporting changed data. Render writes no
 * markup, so the control produces no visible output.
 */
using System;
using System.Web.UI;
using System.Collections.Specialized;

namespace Kingdee.ERP.HRMS.WebControls
{
    public class ToolbarCheckButton
    {
    }

    public class Toolbar : Control, IPostBackEventHandler, IPostBackDataHandler, INamingContainer
    {
        public Toolbar(){}
        public bool AutoPostBack
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }
        public string DefaultStyle
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }
        public string HoverStyle
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }
        public ToolbarItemCollection Items
        {
            get
            {
                throw new Exception("To be supplied");
            }
        }
        public Orientation Orientation
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }
        public string SelectedStyle
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        /// <summary>
        /// Subscribes Toolbar_Load to Load, so postback registration happens during page load.
        /// </summary>
        private void Toolbar_Init(Object sender, EventArgs e)
        {
            this.Load += new EventHandler(this.Toolbar_Load);
        }
        protected override void CreateChildControls()
        {
            
        }
        
        /// <summary>
        /// Toolbar_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Toolbar_Load(Object sender, EventArgs e)
        {
            // Registering makes the page call LoadPostData for this control on each postback, even
            // without a form field named after it.
            Page.RegisterRequiresPostBack(this);

        }
		
		#region IPostBackDataHandler LoadPostData

		/// <summary>
		/// LoadPostData
		/// </summary>
		/// <param name="postDataKey"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public virtual bool LoadPostData(string postDataKey, NameValueCollection values) 
		{
			// Always returns true, so after registration the page also calls the empty
			// RaisePostDataChangedEvent on every postback.
			return true;
		}
		#endregion

	    #region IPostBackEventHandler RaisePostBackEvent

		/// <summary>
		/// RaisePostBackEvent
		/// </summary>
		/// <param name="eventArgument"></param>
		public void RaisePostBackEvent(string eventArgument) 
		{

		}

		#endregion

		#region IPostBackDataHandler RaisePostDataChangedEvent

		/// <summary>
		/// RaisePostDataChangedEvent
		/// </summary>
		public virtual void RaisePostDataChangedEvent() 
		{

		}
		#endregion
		
        /// <summary>
        /// Render
        /// </summary>
        /// <param name="output"></param>
		protected override void Render(HtmlTextWriter output)
		{


		}
    }
}
