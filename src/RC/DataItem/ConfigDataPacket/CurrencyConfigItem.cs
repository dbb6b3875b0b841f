using System;

namespace RC.DataItem.ConfigDataPacket
{
    /// <summary>
    /// A currency amount as config data holds it.
    /// </summary>
    [Serializable]
    public class CurrencyConfigItem
    {
        public int count;
        public RC.Currency.CurrencyType type;
    }
}
