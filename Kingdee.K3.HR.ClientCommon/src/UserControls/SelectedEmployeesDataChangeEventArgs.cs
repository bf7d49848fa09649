/*
 * Event data carrying one settable flag, IsChanged, which starts false.
 */
namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    using System;

    public class SelectedEmployeesDataChangeEventArgs : EventArgs
    {
        private bool _isChanged;

        public SelectedEmployeesDataChangeEventArgs()
        {
            this._isChanged = false;
        }

        public bool IsChanged
        {
            get
            {
                return this._isChanged;
            }
            set
            {
                this._isChanged = value;
            }
        }
    }
}
