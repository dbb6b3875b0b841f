using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DOE
{
    public interface DOEDataProcessor
    {
        void Float(string name, ref float value);
        void RangFloat(string name, ref float value1, ref float value2);
        void Vector2(string name, ref UnityEngine.Vector2 value);
        void Vector3(string name, ref UnityEngine.Vector3 value);
        void Color(string name, ref UnityEngine.Color value);
        void Ears(string name, ref DG.Tweening.Ease ease, string curveName, ref UnityEngine.AnimationCurve curve);
    }
}

