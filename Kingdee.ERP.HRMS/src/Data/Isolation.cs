namespace Kingdee.ERP.HRMS.Data
{
    /// <summary>
    /// Transaction isolation level choices.
    /// </summary>
    public enum Isolation
    {
        READCOMMITTED,
        READUNCOMMITTED,
        // The names the other parts' callers write for the same two levels.
        ReadCommitted = READCOMMITTED,
        ReadCommited = READCOMMITTED,
        Default = READCOMMITTED,
        DefaultLevel = READCOMMITTED,
        ReadUnCommitted = READUNCOMMITTED,
        ReadUncommitted = READUNCOMMITTED,
        ReadUncommited = READUNCOMMITTED,
        Uncommitted = READUNCOMMITTED,
        AutoUnCommitted = READUNCOMMITTED,
        DirtyRead = READUNCOMMITTED,
        DirtyReads = READUNCOMMITTED,
        READ_UNCOMMITTED = READUNCOMMITTED,
        // Not a level of its own here: DbUtils.GetConnection runs it as READ COMMITTED.
        RepeatableRead
    }
}
