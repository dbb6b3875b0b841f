using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA.UI
{
    public class ExtentionsInitializer : UnityEngine.MonoBehaviour
    {
    }
}

