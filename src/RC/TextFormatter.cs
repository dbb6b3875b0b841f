using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class TextFormatter
    {
        public static string FormatNumber(int value) { throw new System.NotImplementedException(); }
        public static float ConvertStringToFloat(string s) { throw new System.NotImplementedException(); }
        public static string FormatCurrency(int money, RC.Currency.CurrencyType type) { throw new System.NotImplementedException(); }
        public static string FormatType(RC.Currency.CurrencyType type) { throw new System.NotImplementedException(); }
    }
}

