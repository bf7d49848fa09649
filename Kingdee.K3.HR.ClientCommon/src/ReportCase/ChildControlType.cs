/*
 * Enumerates child control kinds; members take implicit values from 0 (LOOKUPEDIT) up to 9
 * (DEFAULTBOOL).
 */
namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    public enum ChildControlType
    {
        LOOKUPEDIT,
        COMBOBOXEDIT,
        TEXTEDIT,
        TIMEEDIT,
        POPUPWND,
        F7,
        DATETIME,
        NUMERIC,
        INT,
        DEFAULTBOOL
    }
}
