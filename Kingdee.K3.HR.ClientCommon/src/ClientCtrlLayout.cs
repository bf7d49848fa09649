/*
 * Keeps a per-user, in-memory cache of control layout blobs for WinForms forms and exchanges it
 * with a remote IBaseSetting service. Each entry is keyed by the current HR user ID, namespace,
 * form name and control ID. AddLayout inserts or updates entries, GetCtrlLayout reads from the
 * cache or loads a whole form's layouts from the service, and SaveCtrlLayout sends the cache and
 * empties it. SetLayout and GetLayout walk a form's control tree and skip controls the service
 * lists by name. Each control whose type is configured under "ClientLayoutCtrl" goes to a
 * UserLayoutBase created from that entry's "Type" value.
 */
using System;
using System.Collections.Generic;

using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Model.Server;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model.Form;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Configuration;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using System.Collections;
using System.Windows.Forms;


namespace Kingdee.K3.HR.ClientCommon
{
    public class ClientCtrlLayout
    {
        /// <summary>
        /// Cache shared by every method here; it persists between calls until SaveCtrlLayout clears
        /// it.
        /// </summary>
        private CtrlLayouts _clientLayouts;
        public CtrlLayouts ClienCtrlLayouts
        {
            get { return _clientLayouts; }
            set { _clientLayouts = value; }
        }

        public ClientCtrlLayout()
        {
            _clientLayouts = new CtrlLayouts();
            K3HRSectionCongfigManager configManager = new K3HRSectionCongfigManager();
            // Maps a control's full type name to its settings; only the "Type" value is read, to
            // choose the layout class.
            dict = configManager.GetDictFromConfig("ClientLayoutCtrl");//这个地方从配置读入界面布局控件
        }

        public void AddLayout(string nameSpaceName, string formName, string ctrlID, byte[] clientLayout)
        {
            // For example, user "U1", namespace "N", form "F" and control "grid1" give the key
            // "U1.N.F.grid1". GetCtrlLayout builds the key the same way, so both methods look up
            // the same entry.
            string keyvalue = ClientInfo.HRUser.HRUserID + "." + nameSpaceName + "." + formName + "." + ctrlID;
            int index = _clientLayouts.IndexOf(keyvalue);
            if (index != -1)
            {
                CtrlLayout cs = _clientLayouts[index];
                cs.UserCtrlLayout = clientLayout;
                // Only Unchange moves to Update, so an entry still marked Add stays Add and keeps
                // its pending-insert state.
                if (cs.LayoutStatus == LayoutActionStatus.Unchange)
                    cs.LayoutStatus = LayoutActionStatus.Update;
            }
            else
            {
                CtrlLayout ctrlLayout = new CtrlLayout();
                ctrlLayout.UserCtrlLayout = clientLayout;
                ctrlLayout.NameSpaceName = nameSpaceName;
                ctrlLayout.UserID = ClientInfo.HRUser.HRUserID;
                ctrlLayout.FormName = formName;
                ctrlLayout.CtrlID = ctrlID;
                ctrlLayout.LayoutStatus = LayoutActionStatus.Add;
                _clientLayouts.Add(ctrlLayout);
            }

            // Once the cache's form count goes past MaxFormLayoutCount, the whole cache is sent
            // and cleared. Later reads for those forms then go back to the service.
            if (_clientLayouts.GetFromCount() > Kingdee.K3.HR.Common.Environment.MaxFormLayoutCount)
            {
                SaveCtrlLayout();
            }
        }


        /// <summary>
        /// 获取布局
        /// </summary>
        public CtrlLayout GetCtrlLayout(string namespaceName, string formName, string ctrlID)
        {
            CtrlLayout ctrlLayout = null;
            // The proxy is created even when the cache already holds the entry.
            IBaseSetting clientCall = RemotingHelper.CreateProxy<IBaseSetting>();
            string keyvalue = ClientInfo.HRUser.HRUserID + "." + namespaceName + "." + formName + "." + ctrlID;
            int index = _clientLayouts.IndexOf(keyvalue);
            if (index != -1)
            {
                ctrlLayout = _clientLayouts[index];
            }
            else
            {
                // On a cache miss, every layout the service returns for this form and user is
                // cached, not only the one asked for. The result stays null when none matches
                // ctrlID.
                CtrlLayouts formLayouts = clientCall.GetFormCtrlLayout(namespaceName, formName, ClientInfo.HRUser.HRUserID);
                foreach (CtrlLayout ol in formLayouts)
                {
                    if (namespaceName == ol.NameSpaceName && formName == ol.FormName && ctrlID == ol.CtrlID)
                        ctrlLayout = ol;
                    _clientLayouts.Add(ol);
                }
            }
            return ctrlLayout;
        }

        
        
        public void SaveCtrlLayout()
        {
            IBaseSetting clientCall = RemotingHelper.CreateProxy<IBaseSetting>();
            clientCall.SaveCtrlLayout(this._clientLayouts);
            // Clearing comes after the remote save, so if that call throws, the cached entries are
            // kept for a later attempt.
            _clientLayouts.Clear();
        }

        /// <summary>
        /// 界面控件排序
        /// </summary>
        /// <param name="layoutForm">form</param>
        public void SetLayout(Form layoutForm)
        {
            // A UseClientLayout value below 1 turns off restoring layouts.
            if (Kingdee.K3.HR.Common.Environment.UseClientLayout < 1)
            {
                return;
            }

            string namespaceName = layoutForm.GetType().Namespace;
            IBaseSetting clientCall = RemotingHelper.CreateProxy<IBaseSetting>();
            bool hasNoLayout = default(bool);
            Hashtable noLayoutCtrls = default(Hashtable);

            // The walk runs only when hasNoLayout comes back true. noLayoutCtrls holds control
            // names that are skipped together with everything beneath them.
            clientCall.GetCtrlWithoutLayout(namespaceName, layoutForm.Name, out hasNoLayout, out noLayoutCtrls);
            if (!hasNoLayout)
            {
                return;
            }
            foreach (Control childCtrl in layoutForm.Controls)
            {
                if (!noLayoutCtrls.Contains(childCtrl.Name))
                {
                    TravelFormCtrlSetLayout(namespaceName, layoutForm.Name, childCtrl, dict, noLayoutCtrls);
                }
            }
        }

        /// <summary>
        /// 递归方法匹配界面控件
        /// </summary>
        private void TravelFormCtrlSetLayout(string namespaceName, string formName, Control parentCtrl, Dictionary<string, Dictionary<string, string>> dict, Hashtable noLayoutCtrls)
        {
            // Matching uses the exact runtime type name, so a subclass of a configured control is
            // not matched. Its children are still visited.
            string t = parentCtrl.GetType().ToString();
            if (dict.ContainsKey(t))
            {
                string userLayoutType = dict[t]["Type"].ToString();
                UserLayoutBase clientCtrlLayout = UserLayoutFactory.Create(userLayoutType);
                // Applies the stored layout to this control; a new layout object is created for
                // each matched control.
                clientCtrlLayout.SetLayoutFromStream(parentCtrl, namespaceName, formName);
            }
            if (!parentCtrl.HasChildren)
            {
                return;
            }
            foreach (Control control in parentCtrl.Controls)
            {
                if (!noLayoutCtrls.Contains(control.Name))
                {
                    this.TravelFormCtrlSetLayout(namespaceName, formName, control, dict, noLayoutCtrls);
                }
            }
        }


        public void GetLayout(Form layoutForm)
        {
            // The same switch that turns off SetLayout also turns off collecting layouts here.
            if (Kingdee.K3.HR.Common.Environment.UseClientLayout < 1)
            {
                return;
            }
            
            string namespaceName = layoutForm.GetType().Namespace;
            IBaseSetting clientCall = RemotingHelper.CreateProxy<IBaseSetting>();
            bool hasNoLayout = default(bool);
            Hashtable noLayoutCtrls = default(Hashtable);

            clientCall.GetCtrlWithoutLayout(namespaceName, layoutForm.Name, out hasNoLayout, out noLayoutCtrls);
            if (!hasNoLayout)
            {
                return;
            }
            foreach (Control childCtrl in layoutForm.Controls)
            {
                if (!noLayoutCtrls.Contains(childCtrl.Name))
                {
                    // The namespace passed here is the same value as namespaceName.
                    TravelFormCtrlGetLayout(layoutForm.GetType().Namespace, layoutForm.Name, childCtrl, dict, noLayoutCtrls);
                }
            }
        }

        /// <summary>
        /// 递归获取布局
        /// </summary>
        private void TravelFormCtrlGetLayout(string namespaceName, string formName, Control parentCtrl, Dictionary<string, Dictionary<string, string>> dict, Hashtable noLayoutCtrls)
        {
            string t = parentCtrl.GetType().ToString();
            // Excluded controls are checked again here because this method does not rely on the
            // caller's filter alone.
            if (dict.ContainsKey(t) && !noLayoutCtrls.Contains(parentCtrl.Name))
            {
                string userLayoutType = dict[t]["Type"].ToString();
                UserLayoutBase userLayoutClass = UserLayoutFactory.Create(userLayoutType);
                // Collects the current layout of the control; within this class, layouts reach the
                // service only through SaveCtrlLayout.
                userLayoutClass.AddLayout(parentCtrl, namespaceName, formName);
            }
            if (!parentCtrl.HasChildren)
            {
                return;
            }
            foreach (Control control in parentCtrl.Controls)
            {
                if (!noLayoutCtrls.Contains(parentCtrl.Name))
                {
                    TravelFormCtrlGetLayout(namespaceName, formName, control, dict, noLayoutCtrls);
                }
            }
        }

        /// <summary>
        /// Filled once in the constructor and passed unchanged into both recursive walks.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> dict;
    }
}
