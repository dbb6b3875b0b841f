using System;
using UnityEngine;

namespace TORVATIA.UI
{
    /// <summary>
    /// The privacy policy splash: its OK button stores the acceptance, hides the splash and raises OKPolicyBtnClick.
    /// </summary>
    public class SplashPrivacy : MonoBehaviour
    {
        public static Action OKPolicyBtnClick = () => { };

        [SerializeField] private tk2dUIItem okButton;

        private void OnEnable()
        {
            okButton.OnClick += okButtonClick;
        }

        private void OnDisable()
        {
            okButton.OnClick -= okButtonClick;
        }

        private void okButtonClick()
        {
            PlayerPrefs.SetInt("PrivacyPolicy", Convert.ToInt32(true));
            gameObject.SetActive(false);
            OKPolicyBtnClick();
        }
    }
}
