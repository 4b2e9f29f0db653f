/*
 * Application entry point. It resolves data paths from the command line and exits with a message
 * box if that fails, then tags NLog with app, log name and data directory. Next it loads the "hr"
 * language and lets "-config <path>" redirect the settings database. It initializes the skin
 * resources before running the main form. Exceptions thrown after the paths step are logged with
 * their stack trace and shown to the user.
 */
using System;
using System.Windows.Forms;
using BelveTro.UI;
using BelveTro.Common;
using LanguageManager = BelveTro.Common.LanguageManager;
using System.Diagnostics;
using RenreTra;

namespace BelveTro.ControlPanel
{
    class Program
    {
        
        /// <summary>
        /// Set once in Main before the main form runs, then read statically elsewhere.
        /// </summary>
        public static IResourceManager2020 RM { get; private set; }
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            if (!DataPaths.Initialize(Environment.GetCommandLineArgs()))
            {
                MessageBox.Show(DataPaths.LastError, "BelveTro Control Panel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Setup NLOG
            NLog.GlobalDiagnosticsContext.Set("app", "FPCPL");
            // These global values are available to NLog layouts, so log targets can use the data
            // directory and log name.
            NLog.GlobalDiagnosticsContext.Set("logname", "ControlPanel");
            NLog.GlobalDiagnosticsContext.Set("datadir", DataPaths.GetDataDir());

            try
            {
                Log.Info("Control panel started");
                Application.EnableVisualStyles();
                Application.DoEvents();

                Components.FormatPainter.FormatSettings.ThemeName = "ControlPanel";

                var lang = "hr";
                LanguageManager.LM.IgnoreCroatian = false;
                LanguageManager.LM.LoadLanguage(lang);

                // Dozvoli override config baze putem argumenata: -config <path>
                var args = Environment.GetCommandLineArgs();
                // Stopping at Length - 1 guarantees args[i + 1] exists, so a trailing "-config"
                // with no path is ignored. Only the first occurrence is used.
                for (int i = 0; i < args.Length - 1; i++)
                {
                    if (args[i] == "-config")
                    {
                        var configPath = args[i + 1];
                        RegistryLoaderSaver.SetDbPath(configPath);
                        Log.Info("Using custom config: " + configPath);
                        break;
                    }
                }

                RM = new ResourceManager2020();
                var skin = "hr_belvetroskin.fres";
                // A failed skin load ends the application before any form is created.
                if (!RM.Init(skin))
                {
                    Log.Error("Failed to load skin file: {0}", skin);
                    MessageBox.Show("Greška učitavanja skin fajla", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                Application.Run(new ControlPanelMainForm());
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                Log.Error(ex.StackTrace);
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
