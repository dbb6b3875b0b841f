namespace RC
{
    /// <summary>
    /// The scene tags the code compares with.
    /// </summary>
    public static class TagPresets
    {
        /// <summary>
        /// Tag of the pilot's colliders.
        /// </summary>
        public static readonly string Hero = "Hero";
    }
}
