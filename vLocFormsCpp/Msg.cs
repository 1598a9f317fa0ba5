/*
 * Names the integer ids of the Software Update tab's texts, which live as entries in a string
 * table. An id passed to StringTable.GetString is looked up under its decimal text, so Checking
 * finds the resource named "1013".
 */
namespace vLocFormsCpp
{
    /// <summary>
    /// Ids in the string table of the texts of the Software Update tab.
    /// </summary>
    public static class Msg
    {
        /// <summary>
        /// The ids run without gaps from 1007 to 1034. Two constants with the same value would show
        /// the same text, so a new one needs an unused number.
        /// </summary>
        public const int SoftwareUpdate = 1007;
        public const int UpdateFormTitle = 1008;
        public const int USBLocator = 1009;
        public const int CurrentVersion = 1010;
        public const int NewVersion = 1011;
        public const int FileVersion = 1012;
        public const int Checking = 1013;
        public const int ReadingServerInfo = 1014;
        public const int ServerQueryOk = 1015;
        public const int NoUpdateAvailable = 1016;
        public const int UpdateAvailable = 1017;
        public const int UpdateWarning = 1018;
        public const int LocatorUpdate = 1019;
        public const int UpdateCancelled = 1020;
        public const int UpdateServerInfoFailed = 1021;
        public const int Saving = 1022;
        public const int UpdateLocatorPrompt = 1023;
        public const int PromptTitle = 1024;
        public const int UpdateReady = 1025;
        public const int InvalidUpdateFile = 1026;
        public const int LDRVersionReadError = 1027;
        public const int NoSWUpdate = 1028;
        public const int InProgress = 1029;
        public const int Progress = 1030;
        public const int Total = 1031;
        public const int Skip = 1032;
        public const int File = 1033;
        public const int Download = 1034;
    }
}
