namespace TaurusLib
{
    public enum LogLevel
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// The state of the Taurus export.
    /// </summary>
    public enum State
    {
        ReadCow,
        ReadFeed,
        ReadSynchronization,
        ReadRequests,
        WriteCow,
        WriteFeed,
        WriteMilk,
        WriteWeight,
        ReadCsv,
        WriteActivity,
        WriteEating,
        WriteRumination,
        MoveResponder,
        Done,
        OldImportFile,
        NoImportFile,
        Failed
    }
}
