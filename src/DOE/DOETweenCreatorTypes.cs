using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DOE
{
    public enum DOETweenCreatorTypes
    {
        RandMove, RandLocalMove
    }
}

