using System;
using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Button on a tk2dUIItem: each click of the item is raised as OnButtonClick with the button as
    /// sender, while the button is enabled.
    /// </summary>
    public class SimpleBtn : MonoBehaviour
    {
        [SerializeField]
        private ShadowTextMesh label;

        private tk2dUIItem uiItem;

        public event Action<object> OnButtonClick = sender => { };

        private void OnEnable()
        {
            uiItem = GetComponent<tk2dUIItem>();
            uiItem.OnClick += click;
        }

        private void OnDisable()
        {
            uiItem.OnClick -= click;
        }

        private void click()
        {
            OnButtonClick(this);
        }

        /// <summary>
        /// Writes the label at the given scale.
        /// </summary>
        public void SetText(string text, float scale)
        {
            label.MainMesh.scale = new Vector3(scale, scale, 1f);
            label.setText(text);
        }

        public void UnsubscribeAll()
        {
            OnButtonClick = sender => { };
        }
    }
}
