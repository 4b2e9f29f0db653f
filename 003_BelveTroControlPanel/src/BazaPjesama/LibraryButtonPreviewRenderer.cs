using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// Zahtjev za pregled tipke: indeks slike, boja oznake, ikona i tekst.
    /// </summary>
    internal sealed class LibraryButtonPreviewRequest
    {
        public LibraryButtonPreviewRequest(int imageIndex, string tabColor, string icon, string text)
        {
            this.ImageIndex = imageIndex;
            this.TabColor = tabColor;
            this.Icon = icon;
            this.Text = text;
        }

        public int ImageIndex { get; private set; }
        public string TabColor { get; private set; }
        public string Icon { get; private set; }
        public string Text { get; private set; }

        /// <summary>
        /// Ključ zahtjeva; jednake vrijednosti daju jednake slike.
        /// </summary>
        public string Key
        {
            get { return this.ImageIndex.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\u0001" + this.TabColor + "\u0001" + this.Icon + "\u0001" + this.Text; }
        }
    }

    internal sealed class LibraryButtonPreviewResult
    {
        private LibraryButtonPreviewResult(LibraryButtonPreviewRequest request, Bitmap image, bool? labelFits, string error)
        {
            this.Request = request;
            this.Image = image;
            this.LabelFits = labelFits;
            this.Error = error;
        }

        public LibraryButtonPreviewRequest Request { get; private set; }
        public Bitmap Image { get; private set; }
        public bool? LabelFits { get; private set; }
        public string Error { get; private set; }

        public static LibraryButtonPreviewResult Success(LibraryButtonPreviewRequest request, Bitmap image, bool? labelFits)
        {
            return new LibraryButtonPreviewResult(request, image, labelFits, null);
        }

        public static LibraryButtonPreviewResult Failure(LibraryButtonPreviewRequest request, string error)
        {
            return new LibraryButtonPreviewResult(request, null, null, error);
        }
    }

    /// <summary>
    /// Iscrtava pregled tipke pokretanjem BelveTroa u načinu za izradu slike tipke.
    /// </summary>
    internal static class LibraryButtonPreviewRenderer
    {
        private const string RenderSwitch = "--render-library-button";
        private const string LabelInfoMarker = "labelFits";
        private static readonly Regex IconPattern = new Regex("^[a-z0-9_]{1,64}$", RegexOptions.CultureInvariant);

        /// <summary>
        /// Ime ikone smije sadržavati mala slova, znamenke i podvlaku, najviše 64 znaka.
        /// </summary>
        public static bool IsValidIcon(string value)
        {
            // value must not be null, because Regex.IsMatch throws on null.
            return IconPattern.IsMatch(value);
        }

        public static LibraryButtonPreviewResult Render(LibraryButtonPreviewRequest request)
        {
            // labelFits is both the marker searched for in the executable and the data
            // ReadLabelFits reads. An info file is therefore requested only from a program that
            // contains it.
            BelveTroCommandResult result = BelveTroCommand.Run(RenderSwitch, "pregled tipke",
                ProfileArguments(), BuildArguments(request), ".png", LabelInfoMarker);
            if (result.Error != null)
            {
                return LibraryButtonPreviewResult.Failure(request, result.Error);
            }

            try
            {
                // Kopija slike ne ovisi o streamu, koji se zatvara.
                using (MemoryStream stream = new MemoryStream(result.Output))
                using (Bitmap loaded = new Bitmap(stream))
                {
                    // The new Bitmap belongs to the result, and whoever takes the result disposes
                    // it.
                    Bitmap image = new Bitmap(loaded);
                    return LibraryButtonPreviewResult.Success(request, image, ReadLabelFits(result.Info));
                }
            }
            catch (ArgumentException exception)
            {
                // Bitmap throws ArgumentException for data that is not an image. Passing the
                // message through BelveTroCommand.Failure also logs it.
                return LibraryButtonPreviewResult.Failure(request,
                    BelveTroCommand.Failure("BelveTro je vratio neispravnu sliku: " + exception.Message).Error);
            }
        }

        /// <summary>
        /// BelveTrou se uvijek prosljeđuje profil koji je pokrenut, da slika bude kao u aplikaciji.
        /// </summary>
        public static List<string> ProfileArguments()
        {
            List<string> arguments = new List<string>();
            arguments.Add("-profile");
            // -config is added only when the control panel itself was started with one.
            arguments.Add(RenreTra.DataPaths.ProfileName);
            string configFilePath = ReadConfigArgument();
            if (configFilePath != null)
            {
                arguments.Add("-config");
                arguments.Add(configFilePath);
            }
            return arguments;
        }

        private static List<string> BuildArguments(LibraryButtonPreviewRequest request)
        {
            List<string> arguments = new List<string>();
            arguments.Add("--image-index");
            arguments.Add(request.ImageIndex.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // TabColor, Icon and Text must not be null. Empty values leave their switch out.
            if (request.TabColor.Length > 0)
            {
                arguments.Add("--tab-color");
                arguments.Add(request.TabColor);
            }
            if (request.Icon.Length > 0)
            {
                arguments.Add("--icon");
                arguments.Add(request.Icon);
            }
            // Tekst od samih razmaka ne prosljeđuje se.
            if (request.Text.Trim().Length > 0)
            {
                arguments.Add("--text");
                // The text is passed untrimmed once it has any non-space character.
                arguments.Add(request.Text);
            }
            return arguments;
        }

        /// <summary>
        /// Vrijednost argumenta "-config" iz naredbenog retka kontrolne ploče, ili null.
        /// </summary>
        private static string ReadConfigArgument()
        {
            string[] commandLine = Environment.GetCommandLineArgs();
            // Element 0 is the program path. Stopping one element early ignores a trailing
            // "-config" with no value, and the first occurrence wins.
            for (int i = 0; i < commandLine.Length - 1; i++)
            {
                if (commandLine[i] == "-config")
                {
                    return commandLine[i + 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Čita stane li oznaka na tipku; bez podataka ili uz neispravne podatke vraća null.
        /// </summary>
        private static bool? ReadLabelFits(byte[] info)
        {
            // Null when the program lacks the marker or wrote no info file.
            if (info == null)
            {
                return null;
            }
            try
            {
                using (MemoryStream stream = new MemoryStream(info))
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(LabelInfoDocument));
                    return ((LabelInfoDocument)serializer.ReadObject(stream)).LabelFits;
                }
            }
            catch (SerializationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Pretvara neočekivanu iznimku u neuspješan rezultat i bilježi je u dnevnik.
        /// </summary>
        public static LibraryButtonPreviewResult UnexpectedFailure(LibraryButtonPreviewRequest request, Exception exception)
        {
            // The exception is logged at Info level.
            NLog.LogManager.GetCurrentClassLogger().Info(exception, "Pregled tipke: neočekivana greška");
            return LibraryButtonPreviewResult.Failure(request, BelveTroCommand.Failure("Neočekivana greška: " + exception.Message).Error);
        }
    }
}
