using System;
using UnityEngine;

namespace TORVATIA.UI
{
    /// <summary>
    /// The privacy policy splash; the loader listens to its OKPolicyBtnClick.
    /// </summary>
    public class SplashPrivacy : MonoBehaviour
    {
        public static Action OKPolicyBtnClick = () => { };
    }
}
