/*
 * Carries the previous and current employee rows, with their indices, for a change of selected
 * employee; all four values are fixed in the constructor and exposed read-only.
 */
namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    using System;
    using System.Data;

    public class SelectedEmployeesChangeEventArgs : EventArgs
    {
        private DataRow _currentEmployeeRow;
        private int _currentEmployeeRowIndex;
        private DataRow _prevEmployeeRow;
        private int _prevEmployeeRowIndex;

        /// <summary>
        /// Values are stored as given; nothing checks that an index belongs to its row or that a
        /// row is non-null.
        /// </summary>
        public SelectedEmployeesChangeEventArgs(int prevEmployeeRowIndex, DataRow prevEmployeeRow, int currentEmployeeRowIndex, DataRow currentEmployeeRow)
        {
            this._prevEmployeeRowIndex = prevEmployeeRowIndex;
            this._prevEmployeeRow = prevEmployeeRow;
            this._currentEmployeeRowIndex = currentEmployeeRowIndex;
            this._currentEmployeeRow = currentEmployeeRow;
        }

        public DataRow CurrentEmployeeRow
        {
            get
            {
                return this._currentEmployeeRow;
            }
        }

        public int CurrentEmployeeRowIndex
        {
            get
            {
                return this._currentEmployeeRowIndex;
            }
        }

        public DataRow PrevEmployeeRow
        {
            get
            {
                return this._prevEmployeeRow;
            }
        }

        public int PrevEmployeeRowIndex
        {
            get
            {
                return this._prevEmployeeRowIndex;
            }
        }
    }
}
