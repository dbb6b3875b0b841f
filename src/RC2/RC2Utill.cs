using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
    public static class RC2Utill
    {
        public static UnityEngine.Vector3 GetRandomVector3(UnityEngine.Vector3 from, UnityEngine.Vector3 to) { throw new System.NotImplementedException(); }
        public static T GetInstance<T>(ref T cache) where T : UnityEngine.Object { throw new System.NotImplementedException(); }
        public static void PositionIconAndText(tk2dBaseSprite icon, tk2dTextMesh text, Anchor anchor, float space, bool a, bool b = false) { throw new System.NotImplementedException(); }
        public static void SetTextWithScaling(RC.UI.ShadowTextMesh text, float width, string value) { throw new System.NotImplementedException(); }
        public enum Anchor
        {
            Middle
        }
    }
}

