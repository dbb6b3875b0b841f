using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class SimpleBtn : UnityEngine.MonoBehaviour
    {
        public Action<object> OnButtonClick;
        public void SetText(string text, float scale) { throw new System.NotImplementedException(); }
        public void UnsubscribeAll() { throw new System.NotImplementedException(); }
    }
}

