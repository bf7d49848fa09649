/*
 * Shows a DevExpress wait dialog as soon as the object is built and removes it on Dispose or
 * Close, so callers can wrap slow work in a using block; Caption updates the text while it shows.
 */
using System;
using DevExpress.XtraEditors;
using Kingdee.K3.HR.BusinessFacade.Interface;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    public class WaitForm : IDisposable
    {
        private bool isDispose = false;
        private DevExpress.Utils.WaitDialogForm wait;
        /// <summary>
        /// The default caption is looked up through ResManager under the HR subsystem.
        /// </summary>
        public WaitForm() :this(ResManager.LoadKDString("正在加载数据，请稍侯......", "005034000279", SubSystemType.HR))
        {
        }

        public WaitForm(string caption) 
        {
            wait = new DevExpress.Utils.WaitDialogForm(caption, " ");
            wait.Visible = true;
        }

        public string Caption
        {
            set
            {
                wait.Caption = value;
            }
        }

        public void Dispose()
        { 
            Dispose(true); 
        
        }

        /// <summary>
        /// The dialog is disposed only on the first call made with disposing true; the finalizer
        /// passes false and never touches it. The flag is set either way, so any later call does
        /// nothing.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (!isDispose)
            {
                if (disposing)
                {
                    wait.Dispose();
                }
            }

            isDispose = true;
        }

        ~WaitForm()
        { 
            Dispose(false);
        }

        public void Close()
        {
            this.Dispose();
        }
    }
}
