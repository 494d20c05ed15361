/*
 * Names the stages of a loading sequence, followed by three failure states, as one enum.
 */
using UnityEngine;

public enum LoadingState
{
    InitGameScene,

    GetServerAddress,

    CheckLocalDataVersion,
    CopyLocalData,
    LocalDataCopied,

    CheckSeverDataVersion,
    DownloadServerData,
    VerifyDownloadedData,
    CopyServerData,

    EnterGame,

    /// <summary>
    /// The failure values come after EnterGame, so each has a larger integer value than every step
    /// before it.
    /// </summary>
    NetworkError,
    VerifyServerDataFailed,
    SyncServerDataError
}
