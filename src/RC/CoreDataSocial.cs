namespace RC
{
    /// <summary>
    /// Social data of the profile.
    /// </summary>
    public static class CoreDataSocial
    {
        public static class Tournament
        {
            /// <summary> The best tournament result of the old tournament. </summary>
            public static int OldRecord
            {
                get { return UnityEngine.PlayerPrefs.GetInt("OldTournamentRecord", 0); }
                set { UnityEngine.PlayerPrefs.SetInt("OldTournamentRecord", value); }
            }
        }
    }
}
