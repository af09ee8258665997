/*
 * Holds compile-time constants shared across the application: timeouts, display formats, licence
 * limits, web and API addresses, relative API paths, paging and polling settings for the document
 * service, and feedback mail settings. The {n} markers in the path templates are composite-format
 * placeholders, filled by position. Because these are const, each value is copied into the calling
 * code when that code is compiled. A changed value therefore takes effect only in code rebuilt
 * against it.
 */
namespace ExcelToTally
{
    public class AppConstants
    {
        public const int p_s_i_start_index = 20;
        public const int p_s_i_end_index = 43;

        /// <summary>
        /// 10 * 60 * 1000 is 600,000, which is ten minutes when read as milliseconds. The export in
        /// ExtraProcessPurchaseSalesInventory passes it to ImportHistory.PushToTally for a full
        /// import.
        /// </summary>
        public const int TallyLongTimeOut = 10 * 60 * 1000;
        /// <summary>
        /// 5 * 1000 is 5,000, five seconds in the same unit, a far shorter limit than
        /// TallyLongTimeOut.
        /// </summary>
        public const int TallyQuickTimeOut = 5 * 1000;

        public const string APP_NAME = "Excel To Tally";
        /// <summary>
        /// This is a custom .NET format: two-digit day, abbreviated month name, four-digit year,
        /// then hours and minutes on a 24-hour clock. The month name follows the culture used for
        /// formatting.
        /// </summary>
        public const string DISPLAY_DATE_TIME_FORMAT = "dd-MMM-yyyy HH:mm";
        public const string DISPLAY_DATE_FORMAT = "dd-MMM-yyyy";

        public const int TRIAL_PERIOD_DAYS = 7;
        public const int RENEWAL_REMINDER_DAYS = 60;
        public const double MIN_MATCH_PERCENTAGE = 50;

        public const string DISABLE_SUSPENSE_CLEAR_TEXT = "Disable Suspense Clear";

        public const string WEBSITE_URL = "https://vendor.example";
        public const string TALLY_ODBC_HELP_URL = "https://vendor.example/how-to-configure-tally-odbc";
        public const string RELEASE_NOTES_URL = "https://vendor.example/release-notes/";
        /// <summary>
        /// {0} is the page slug. The _fields parameter limits each returned page to its date, link
        /// and excerpt.
        /// </summary>
        public const string RELEASE_NOTES_API_URL = "https://vendor.example/wp-json/wp/v2/pages?slug={0}&_fields=date,link,excerpt";
        public const string BASE_API_URL = "https://api.vendor.example";
        public const string BASE_APP_URL = "https://app.vendor.example";
        public const string RECOVER_KEY_URL = "https://app.vendor.example/recover-key";
        /// <summary>
        /// {0} is the edition. RELEASE_BY_VERSION_API_URL below takes the version first and the
        /// edition second.
        /// </summary>
        public const string LATEST_RELEASE_API_URL = "https://api.vendor.example/api/v2/releases/latest?edition={0}";
        public const string RELEASE_BY_VERSION_API_URL = "https://api.vendor.example/api/v2/releases/{0}?edition={1}";
        public const string UPDATER_DOWNLOAD_API_URL = "https://api.vendor.example/api/v2/releases/updater";


        public const string FILE_NOT_OPEN = "Please restart the excel to tally software";
        public const string API_KEY = "<API_KEY>";
        /// <summary>
        /// Placeholders are filled by position, so arguments go in the order API key, raw key,
        /// customer code, app version. The template itself does no escaping, so the values are
        /// inserted exactly as given.
        /// </summary>
        public const string URL_VALIDATE_KEY = "api/Customer/ValidateRawKey?apiKey={0}&rawKey={1}&customerCode={2}&appVersion={3}";
        public const string URL_UPDATE_STATUS = "api/Customer/UpdateStatus?apiKey={0}&code={1}&status={2}";
        public const string URL_VALIDATE_USER = "api/Customer/ValidateUserNameAndPassword?apiKey={0}&code={1}&userName={2}&password={3}";
        public const string URL_MOVEMENT = "api/Customer/Movement?apiKey={0}&code={1}&rawKey={2}&reason={3}";
        public const string URL_SMART_IMPORT_USAGE = "api/Customer/SmartImportUsage?apiKey={0}&code={1}";
        public const string URL_GET_CUSTOMER = "api/Customer/GetCustomerByCode?apiKey={0}&customerCode={1}";
        /// <summary>
        /// Unlike the paths above, this one has no query template and ends in a slash.
        /// </summary>
        public const string URL_NEW_LEAD = "api/Lead/";

        public const string DRAVIVIA_WEBSITE_URL = "https://www.dravivia.com";
        public const string DRAVIVIA_API_BASE_URL = "https://api.dravivia.com/api";
        public const string DRAVIVIA_BUY_CREDITS_URL = "https://app.dravivia.com/app/purchase";
        public const string DRAVIVIA_FORGOT_PASSWORD_URL = "https://app.dravivia.com/forgot-password";
        public const string DRAVIVIA_REGISTER_URL = "https://app.dravivia.com/register";
        public const string DRAVIVIA_WATCH_VIDEO_URL = "https://www.youtube.com/watch?v=EX3TWuAS4BI";

        public const string WHATSAPP_SUPPORT_URL = "https://api.whatsapp.com/send?phone=+915550100100&text=Hi, Please support me a query in Excel To tally Software.";

        /// <summary>
        /// DraviVia paths are likewise relative, with no leading slash.
        /// </summary>
        public const string URL_SX_LOGIN = "auth/login";
        public const string URL_SX_REFRESH = "auth/refresh";
        public const string URL_SX_CURRENT_USER = "auth/me";
        public const string URL_SX_REMEMBER_DEVICE = "auth/remember-device";
        public const string URL_SX_DEVICE_LOGIN = "auth/device-login";
        public const string URL_SX_FORGET_DEVICE = "auth/forget-device";
        /// <summary>
        /// {0} is the page number and {1} the page size, e.g. DRAVIVIA_PAGE_SIZE.
        /// </summary>
        public const string URL_SX_DOCUMENT_LIST = "documents?page={0}&pageSize={1}";
        public const string URL_SX_DOCUMENT_UPLOAD = "documents/upload";
        public const string URL_SX_DOCUMENT_STATUS = "documents/{0}/status";
        public const string URL_SX_DOCUMENT_BY_ID = "documents/{0}";
        public const string URL_SX_DOCUMENT_CONVERT = "documents/{0}/convert";
        /// <summary>
        /// {0} is the document id and {1} the detectMissingEntries flag. The flag is written as
        /// whatever text the argument formats to, such as True for a bool.
        /// </summary>
        public const string URL_SX_DOCUMENT_DOWNLOAD = "documents/{0}/download?detectMissingEntries={1}";
        public const string URL_SX_CHECK_CONVERSION = "documents/check-conversion?pageCount={0}";
        public const string URL_SX_CHECK_DUPLICATE = "documents/check-duplicate?fileName={0}&fileSize={1}";
        public const string URL_SX_CREDIT_BALANCE = "credits/balance";
        public const string URL_SX_EXCEL_CAPABILITY = "documents/excel-capability";
        /// <summary>
        /// The page is fixed at 1, so {1} alone sets how many table rows one call can return. {2}
        /// is the same missing-entries flag as in the download path.
        /// </summary>
        public const string URL_SX_DOCUMENT_TABLES = "documents/{0}/tables?page=1&pageSize={1}&detectMissingEntries={2}";
        public const string URL_SX_DOCUMENT_RAW_TABLES = "documents/{0}/tables/raw";
        public const string URL_SX_DOCUMENT_LEDGERS = "documents/{0}/insights";
        public const int DRAVIVIA_PAGE_SIZE = 15;
        public const int DRAVIVIA_TABLE_PAGE_SIZE = 100;
        /// <summary>
        /// 3000 ms is three seconds between status checks.
        /// </summary>
        public const int DRAVIVIA_STATUS_POLL_INTERVAL_MS = 3000;
        public const int DRAVIVIA_DOWNLOAD_RETENTION_DAYS = 3;
        /// <summary>
        /// 180 seconds gives each request three minutes.
        /// </summary>
        public const int DRAVIVIA_REQUEST_TIMEOUT_SECONDS = 180;
        public const int DRAVIVIA_LOW_CREDIT_THRESHOLD = 25;
        public const string DRAVIVIA_EXCEL_EXHAUSTED_ERROR_CODE = "EXCEL_ALLOWANCE_EXHAUSTED";
        /// <summary>
        /// {0} is filled with the message text and ends up inside the query string.
        /// </summary>
        public const string DRAVIVIA_WHATSAPP_SUPPORT_URL = "https://wa.me/915550100200?text={0}";

        // Feedback email configuration
        public const string FEEDBACK_EMAIL_SMTP_HOST = "smtp-relay.sendinblue.com";
        /// <summary>
        /// 587 is the standard mail submission port, normally used with STARTTLS.
        /// </summary>
        public const int FEEDBACK_EMAIL_SMTP_PORT = 587;
        public const string FEEDBACK_EMAIL_USERNAME = "<SMTP_USERNAME>";
        public const string FEEDBACK_EMAIL_PASSWORD = "<SMTP_PASSWORD>";
        public const string FEEDBACK_EMAIL_FROM_ADDRESS = "noreply@vendor.example";
        public const string FEEDBACK_EMAIL_FROM_NAME = "Excel To Tally by Vendor";
        public const string FEEDBACK_EMAIL_TO_1 = "feedback@partner.example";
        public const string FEEDBACK_EMAIL_TO_2 = "app.support@vendor.example";
        public const string SUPPORT_EMAIL = "support@vendor.example";
    }
}
