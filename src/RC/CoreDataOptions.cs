namespace RC
{
    /// <summary>
    /// Sound and recording options (loaded and saved by CoreDataLoader and CoreDataSaver).
    /// </summary>
    public static class CoreDataOptions
    {
        public static bool soundEffectActive = true;
        public static bool soundMusicActive = true;
        public static bool EveryplayEnable;
    }
}
