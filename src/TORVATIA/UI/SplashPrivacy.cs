using System;
using UnityEngine;

namespace TORVATIA.UI
{
    /// <summary>
    /// The privacy policy splash; OKPolicyBtnClick is raised when its OK button accepts the policy.
    /// </summary>
    public class SplashPrivacy : MonoBehaviour
    {
        public static Action OKPolicyBtnClick = () => { };
    }
}
