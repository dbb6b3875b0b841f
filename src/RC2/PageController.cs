using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
    public static class PageController
    {
        public static RC2.Pages.Id CurrentPage { get; }
        public static void MoveToPageFunc(object page) { throw new System.NotImplementedException(); }
    }
}

