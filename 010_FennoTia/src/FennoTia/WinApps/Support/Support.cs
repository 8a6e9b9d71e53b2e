namespace FennoTia.WinApps.Support
{
    ///<summary> Codifies the various function states. </summary>
    internal enum AppStates : int { Idle, Working, Waiting }

    ///<summary> Enumerates the various folder types. </summary>
    internal enum FolderTypes : int { Application, Backup, BackupDefault, Download }
} //END FennoTia.WinApps.Support namespace
