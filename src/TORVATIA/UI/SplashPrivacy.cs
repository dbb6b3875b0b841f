using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA.UI
{
    public static class SplashPrivacy
    {
        public static Action OKPolicyBtnClick;
    }
}

