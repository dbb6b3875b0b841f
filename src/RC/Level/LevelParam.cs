using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.Level
{
    public class LevelParam
    {
        public LevelParam() { }
    }
}

