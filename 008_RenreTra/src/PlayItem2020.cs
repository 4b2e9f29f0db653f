/*
 * Holds one playlist entry: identity, title and author, type, cue points, timing, block flags,
 * volume and fade data. SetPathName derives the title and author from the path according to
 * _ItemType, so SetType must come first. CalculateSoftInOut fills _SoftOut from the ending mode
 * and snapshots the cues. MixIn and MixOut compare against that snapshot to detect later edits.
 */
namespace RenreTra;
using System;
using System.Drawing;
using System.IO;


    public class PlayItem2020
    {
        private const int NE_SVIRA = 0;
        /// <summary>
        /// A _Volume of 65536 means 100 %, and Clear sets this full volume.
        /// </summary>
        private const int VOLUME_MAX = 65536;

        long _ID;

        string _Naziv;

        string _Autor;

        string _Album;

        string _Info;

        int _Tip;

        Color _Color;

         // mjesto na kojem se svira
        uint _NaKanalu;

        string _PathName;
        PlayItemType2020 _ItemType;

        // pozicije u pjesmi (u sekundama)
        float _StartCue;
        float _EndCue;

        // vrijeme u sekundama
        double _Pocetak;

        double _Trajanje;
        DateTime _Vrijeme;

        DateTime _StvarnoVrijemePocetka;

        DateTime _VrijemeMinTermin;

        DateTime _VrijemeMaxTermin;

        bool _bPrviU_Bloku;

        bool _bZadnjiU_Bloku;

        bool _bJediniU_Bloku;

        bool _bFiksniU_Terminu;

        bool _bReklama;

        bool _bWaveIn;
        int _SoftIn;

        int _SoftOut;

        int _Volume; // VOLUME_MAX = 100%

        bool _bPaused;
        bool _bFixed;
        bool _showChannel;
        bool _Indexed;

        // način završetka: R, O, M ili C (vidi CalculateSoftInOut)
        string _Zavrsetak;

        int _status;

        int _zadnjiKanal;

        static int DefaultFadeOut;

        // HOT FADER
        float _originalStartCue;
        float _originalEndCue;
        double _originalPocetak;
        double _originalTrajanje;

        /// <summary>
        /// True while the item is neither paused nor fixed.
        /// </summary>
        bool IsSliding() { return !_bPaused && !_bFixed; }
        /// <summary>
        /// Items marked WaveIn never mix. Before any snapshot the originals are -1, so a start cue
        /// of 0 already counts as moved and MixIn returns true.
        /// </summary>
        bool MixIn()
        {
            if (_bWaveIn) return false;
            return (_SoftIn != 0 || _StartCue != _originalStartCue);
        }

        bool MixOut()
        {
            if (_bWaveIn) return false;
            return (_SoftOut != 0 || _EndCue != _originalEndCue || _Trajanje != _originalTrajanje);
        }

        public PlayItem2020()
        {
            Clear();
        }

        /// <summary>
        /// Returns a fresh, cleared item of type TYPE_TIMER whose start is held in _Vrijeme.
        /// </summary>
        PlayItem2020 CreateTimer(DateTime StartingTime)
        {
            var result = new PlayItem2020();
            result._ItemType = PlayItemType2020.TYPE_TIMER;
            result._Vrijeme = StartingTime;
            return result;

        }

        string GetPathName() { return _PathName; }

        void SetPathName(string PathName)
        {
            _PathName = PathName;

            // Example: the file path C:\Music\My_Song-01.mp3 gives the title "My Song 01". Without
            // a backslash, LastIndexOf returns -1, so the whole string is kept.
            if (IsDirectory() || IsFileName())
            {
                // izvlačenje Naziv-a iz PathName-a
                _Naziv = PathName.Substring(PathName.LastIndexOf('\\') + 1);

                // brisanje eventualne ekstenzije
                if (IsFileName())
                {
                    int tocka = _Naziv.LastIndexOf('.');
                    if (tocka >= 0)
                        _Naziv = _Naziv.Substring(0, tocka);

                    // _ i - u razmak... 
                    _Naziv = _Naziv.Replace('_', ' ');
                    _Naziv = _Naziv.Replace('-', ' ');

                    _Color = Color.Black;
                }
            }
            else if (!IsDatabaseItem())
            {
                // Drives, timers and undefined items show the raw path, while database items keep
                // their existing title.
                _Naziv = PathName;
            }

            if (IsDirectory())
            {
                _Autor = "(dir)";
            }
            else if (IsDrive())
            {
                DriveInfo driveInfo = new DriveInfo(PathName);
                // A fixed drive shows its volume label, and any other drive type gets a fixed
                // placeholder text.
                if (driveInfo.DriveType == DriveType.Fixed) _Autor = driveInfo.VolumeLabel;
                else _Autor = "(mrežni disk ili nešto)";
            }
            else if (!IsDatabaseItem())
            {
                _Autor = "";
            }
        }

        bool IsDrive()
        {
            return _ItemType == PlayItemType2020.TYPE_DRIVE;
        }
        bool IsDirectory()
        {
            return _ItemType == PlayItemType2020.TYPE_DIRECTORY;
        }
        bool IsFileName()
        {
            return _ItemType == PlayItemType2020.TYPE_FILENAME;
        }

        void SetType(PlayItemType2020 type)
        {
            // File items have no database row, so their ID and Tip become -1.
            _ItemType = type;
            if (type == PlayItemType2020.TYPE_FILENAME)
            {
                _ID = -1;
                _Tip = -1;
                _Color = Color.Black;
            }
        }

        bool IsDatabaseItem()
        {
            return _ItemType == PlayItemType2020.TYPE_DATABASE;
        }

        void Clear()
        {
            _Autor = "";
            _Naziv = "";
            _NaKanalu = 0;
            _ID = 0;
            _StartCue = 0;
            _EndCue = 0;
            _Trajanje = 0;
            _Pocetak = 0;
            _PathName = "";
            _ItemType = PlayItemType2020.TYPE_UNDEFINED;
            _bPaused = _bFixed = false;
            _status = 0;
            _showChannel = true;
            _zadnjiKanal = -1;
            _bPrviU_Bloku = false;
            _bZadnjiU_Bloku = false;
            _bJediniU_Bloku = false;
            _bFiksniU_Terminu = false;
            _bReklama = false;
            _bWaveIn = false;
            _SoftIn = 0;
            _SoftOut = 0;
            _Volume = VOLUME_MAX;
            _Indexed = false;
            // -1 marks that no cue snapshot has been taken yet.
            _originalStartCue = -1;
            _originalEndCue = -1;
            _originalPocetak = -1;
            _originalTrajanje = -1;
        }

        void SetTrajanje(short Trajanje) { _Trajanje = Trajanje; }
        void SetTrajanje(double Trajanje) { _Trajanje = Trajanje; }
        void SetVrijeme(DateTime Vrijeme) { _Vrijeme = Vrijeme; }

        // HOT FADER
        void CalculateSoftInOut()
        {
            // This runs only while both soft values are zero and the item is not WaveIn. Cues and
            // durations are in seconds and are converted to milliseconds, and _SoftOut is outMs
            // minus inMs.
            if (_SoftIn == 0 && _SoftOut == 0 && !_bWaveIn)
            {
                int inMs = 0;
                int outMs = 0;

                if (_Zavrsetak == "R")
                {
                    // Example for R: StartCue 2, Trajanje 180 and EndCue 185 give in = 182000 and
                    // out = 185000, so _SoftOut = 3000.
                    inMs = (int)((_Trajanje + _StartCue) * 1000);
                    outMs = (int)(_EndCue * 1000);
                }
                else if (_Zavrsetak == "O")
                {
                    // O and M both give a _SoftOut of exactly DefaultFadeOut, C gives 0, and an
                    // unknown mode leaves both at 0.
                    inMs = (int)(_EndCue * 1000) - DefaultFadeOut;
                    outMs = (int)(_EndCue * 1000);
                }
                else if (_Zavrsetak == "M")
                {
                    inMs = (int)((_Trajanje + _StartCue) * 1000);
                    outMs = (int)((_Trajanje + _StartCue) * 1000) + DefaultFadeOut;
                }
                else if (_Zavrsetak == "C")
                {
                    inMs = (int)(_EndCue * 1000);
                    outMs = (int)(_EndCue * 1000);
                }

                _SoftOut = outMs - inMs;
                // The snapshot is taken for any ending mode, including an unrecognised one.
                _originalStartCue = _StartCue;
                _originalEndCue = _EndCue;
                _originalPocetak = _Pocetak;
                _originalTrajanje = _Trajanje;
            }
        }
    }
