/*
 * Lists the states a Taurus export run can report: a read or write step for each kind of data, and
 * the end states Done and Failed, a missing or old import file, missing licenses and a run that is
 * already going.
 */
namespace TaurusLibrary.Domain
{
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
        /// <summary>
        /// DeLavalReader sets OldImportFile and NoImportFile itself when it rejects the file before
        /// parsing.
        /// </summary>
        OldImportFile,
        NoImportFile,
        Failed,
        ReadMs,
        ReadDeLaval,
        WriteMs,
        WriteDump,
        WritePrc,
        WriteAttention,
        WriteResponder,
        WriteDeLaval,
        ExternalList,
        MissingLicenses,
        AlreadyRunning
    }
}
