namespace AudioEngineNet
{
    /// <summary>
    /// Izvor 16-bitnog PCM zvuka (datoteka, dekoder, filter). Clanovi su oni koje AudioFileBase
    /// vec ima; Seek prima milisekunde.
    /// </summary>
    public interface IAudioFile
    {
        int GetInfo(out WaveInfo waveInfo);
        int GetFormat(out WaveFormatEx format);
        void GetSilenceData(byte[] data);
        int Open(string path);
        int Close();
        int Read(byte[] buffer, uint count);
        bool Seek(float whereTo);
        bool IsOpened { get; }
    }
}
