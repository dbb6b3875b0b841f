namespace RC.Crypt
{
    /// <summary>
    /// The save format's string transform: each char is XORed with the key's byte for its position
    /// (bytes taken low first, repeating every 8 chars), so applying it twice gives the text back.
    /// </summary>
    public static class CryptUtils
    {
        public static string CryptDecriptString(string s, ulong key)
        {
            char[] chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (byte)(key >> (8 * (i % 8))));
            }
            return new string(chars);
        }
    }
}
