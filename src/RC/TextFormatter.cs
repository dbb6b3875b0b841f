using System.Globalization;
using RC.Currency;
using RC.UI;

namespace RC
{
    /// <summary> Number and currency formatting for the UI, and parsing of saved numbers. </summary>
    public static class TextFormatter
    {
        /// <summary> Groups thousands: 12500 gives "12,500". </summary>
        public static string FormatNumber(int value)
        {
            return value.ToString("#,0", CultureInfo.InvariantCulture);
        }

        /// <summary> Reads a saved float whether it was written with a decimal point or a comma. </summary>
        public static float ConvertStringToFloat(string s)
        {
            return float.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary> The amount followed by the currency's suffix text. </summary>
        public static string FormatCurrency(int money, CurrencyType type)
        {
            return FormatNumber(money) + FormatType(type);
        }

        public static string FormatType(CurrencyType type)
        {
            switch (type)
            {
                case CurrencyType.CRYSTALS:
                    return TextPresets.CRYSTALS;
                default:
                    return TextPresets.COINS;
            }
        }
    }
}
