using UnityEngine;
using DG.Tweening;

namespace DOE
{
    /// <summary>
    /// Visits the stored fields of a tween creator: the reader fills them from saved floats, the
    /// writer appends them.
    /// </summary>
    public interface DOEDataProcessor
    {
        void Float(string name, ref float value);

        void RangFloat(string name, ref float value1, ref float value2);

        void Vector2(string name, ref Vector2 value);

        void Vector3(string name, ref Vector3 value);

        void Color(string name, ref Color value);

        void Ears(string name, ref Ease ease, string curveName, ref AnimationCurve curve);
    }
}
