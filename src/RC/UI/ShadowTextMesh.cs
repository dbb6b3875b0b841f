using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class ShadowTextMesh : UnityEngine.MonoBehaviour
    {
        public void setText(string text) { throw new System.NotImplementedException(); }
        public tk2dTextMesh MainMesh { get; }
    }
}

