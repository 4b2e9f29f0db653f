using System;
using System.Configuration;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Backend.Tests")]

namespace PlanBrowser
{
    /// <summary>
    /// Start of the plan browser: PlanBrowser.exe [/hidden] [/runwithoutfp] [/readonly]
    /// [/replacementaudio:PATH] [/pathreplacements:FILE] [/testplan:FILE]
    /// </summary>
    internal static class Program
    {
        /// <summary>Plan database: the test plan or the SOAP proxy from the settings (DbProxyUrl).</summary>
        internal static IDatabaseProxyService Database { get; set; }

        /// <summary>Active company (radio station) whose plan is shown.</summary>
        internal static int CompanyID { get; set; }

        [STAThread]
        private static void Main(string[] args)
        {
            bool visible = true, runWithoutBelveTro = false, readOnly = false;
            string replacementAudioPath = null, pathReplacementsFile = null, testPlan = null;
            foreach (string arg in args)
            {
                string opcija = arg.TrimStart('/', '-');
                string vrijednost = opcija.Contains(":") ? opcija.Substring(opcija.IndexOf(':') + 1) : null;
                switch (opcija.Split(':')[0].ToLowerInvariant())
                {
                    case "hidden": visible = false; break;
                    case "runwithoutfp": runWithoutBelveTro = true; break;
                    case "readonly": readOnly = true; break;
                    case "replacementaudio": replacementAudioPath = vrijednost; break;
                    case "pathreplacements": pathReplacementsFile = vrijednost; break;
                    case "testplan": testPlan = vrijednost; break;
                }
            }

            if (testPlan != null)
            {
                DatabaseTestPlan plan = DatabaseTestPlan.Load(testPlan);
                Database = plan;
                CompanyID = plan.CompanyID;
            }
            else
            {
                Database = new DatabaseProxyClientAsmx(ConfigurationManager.AppSettings["DbProxyUrl"], ConfigurationManager.AppSettings["DbProxyBypassToken"]);
                CompanyID = int.Parse(ConfigurationManager.AppSettings["CompanyID"], CultureInfo.InvariantCulture);
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (PlanBrowserServer server = new PlanBrowserServer(visible, runWithoutBelveTro, readOnly, replacementAudioPath, pathReplacementsFile))
            {
                server.Start();
                Application.Run((Form)server.UI);
            }
        }

        /// <summary>Value of a parameter of the active company (master_COMPANY_PARAMETERS), "" if it has none.</summary>
        internal static string GetCompanyParameter(string key)
        {
            return Convert.ToString(Database.ExecuteScalar("SELECT CompanyValue FROM dbo.master_COMPANY_PARAMETERS WHERE CompanyKey=@CompanyKey AND CompanyID=@CompanyID",
                "@CompanyKey", key, "@CompanyID", CompanyID), CultureInfo.InvariantCulture);
        }
    }
}
