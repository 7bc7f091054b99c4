using System;
using ixvoTra.Common;

namespace LORRIRIA
{
    /// <summary>
    /// Specifies the stages of the synchronization
    /// </summary>
    public enum LorririaStages
    {
        /// <summary>
        /// Stage where the location is being scanned
        /// </summary>
        LocationScan,
        /// <summary>
        /// Stage where the metadata and the data are being synchronized
        /// </summary>
        Synchronization,
        /// <summary>
        /// Stage where the index is being updated
        /// </summary>
        UpdatingIndex,
        /// <summary>
        /// Stage where the location is no longer accessible
        /// </summary>
        LocationInaccessible,
        Scan = LocationScan,
        Sync = UpdatingIndex,
        Clean = Synchronization,
        Error = LocationInaccessible
    }

    public delegate void ExceptionProcessor(Exception ex);
    /// <summary>
    /// Reports progress as iCurrent of iMaximum for the given stage, and passes back the caller's
    /// oParam.
    /// </summary>
    public delegate void EMailProgressCallback(int iCurrent, int iMaximum, object oParam, LorririaStages Stage);
    /// <summary>
    /// Signals the outcome of a stage without progress counts, passing oParam back to the caller.
    /// </summary>
    public delegate void EMailResultCallback(object oParam, LorririaStages Stage);

}
