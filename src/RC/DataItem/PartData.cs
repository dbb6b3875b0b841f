using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem
{
    public class PartData
    {
        public string LocalizationCodeName;
        public int IconForMenuID;
    }
}

