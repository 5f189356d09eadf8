/*
 * Names the events CTClient raises to its listener, the outcomes VerifyFileInfo reports, and the
 * kinds of box-selection message.
 */
namespace CTNet
{
    public enum ctEvent
    {
        connected,
        connectFail,
        boxSel,
        boxSelAck,
        boxSelOff,
        shutdown,
        docLockOrNoCheckboxes,
        disconnectCH
    };

    public enum verifyFile
    {
        fileOk,
        exception,
        nullEmptyPath,
        nullEmptyFileName,
        nullWorkFolder,
        /// <summary>
        /// Set when the file name does not match four letters, four digits and .js.
        /// </summary>
        notDocFile,
        noZipFile
    };

    public enum boxSelMsgTypes
    {
        boxSets,
        delBoxSet,
        delAllBoxSets,
        updateSel,
        newCHSet,
        newCHSelIndex,
        newCBCSelIndex,
        setCBCState
    };

}
