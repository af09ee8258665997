namespace ExcelToTally
{
    /// <summary>
    /// State the whole application shares: the selected company, the settings, the licence and the
    /// installed and released versions.
    /// </summary>
    public static class AppInfo
    {
        /// <summary>
        /// The Tally company that imports and pulls go to (read from CurrentSelection.json).
        /// </summary>
        public static CurrentSelection CurrentSelection { get; set; } = new CurrentSelection();

        /// <summary>
        /// The IMPORTDUPS value sent with every import; the alter-names import sets "ALTER".
        /// </summary>
        public static string OperationType { get; set; } = "Ignore Duplicates";

        /// <summary>
        /// The settings; holds defaults until SettingsManager.ReadSetting reads the file.
        /// </summary>
        public static AppSettings AppSettings { get; set; } = new AppSettings();

        /// <summary>
        /// The licence read or written by ValidationManager; null until then.
        /// </summary>
        public static NewLicenseInfo LicenseInfo { get; set; }

        /// <summary>
        /// The newer release found by AppVersionManager, or null.
        /// </summary>
        public static ReleaseNote AvailableRelease { get; set; }

        public static string LocalApplicationVersion { get; set; } = string.Empty;
        public static string LocalExcelVersion { get; set; } = string.Empty;
        public static string ServerApplicationVersion { get; set; } = string.Empty;
        public static string ServerExcelVersion { get; set; } = string.Empty;
    }
}
