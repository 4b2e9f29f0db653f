namespace AudioEngineNet
{
    /// <summary>
    /// A source of 16-bit PCM audio (file, decoder, filter). The members are those AudioFileBase
    /// already has; Seek takes milliseconds.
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
