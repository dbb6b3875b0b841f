using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class CoreDataSocial
    {
        public static class Tournament
        {
            public static int OldRecord;
        }
    }
}

