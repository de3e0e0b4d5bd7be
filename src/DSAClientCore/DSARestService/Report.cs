using DSAClientCore.Controllers.Computer;
using DSAClientCore.Controllers.Session;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Controllers.Computer;

namespace DSARestService
{
    /// <summary>
    /// The system report of the session's scan results, for the REST API.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Writes the report as HTML, in the session's language, with the configuration data's
        /// template and translations, and returns its path; null when the file there is not safe
        /// to write.
        /// </summary>
        public string ReportHtml()
        {
            SessionController session = PersistentSession.GetInstance().SessionController;
            var systemReportController = new SystemReportController(new SettingsReadController(), session.GetSystemGatherTranslations());
            return systemReportController.GenerateReport(session.GetScanResults(), session.GetUserLanguage(), session.GetSystemReportTemplate(), SystemReportOutputType.Html);
        }
    }
}
