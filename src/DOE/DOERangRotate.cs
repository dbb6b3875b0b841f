using System;
using UnityEngine;
using DG.Tweening;
using RC2;

namespace DOE
{
    /// <summary>
    /// Rotates the object to Euler angles picked between from and to for each tween.
    /// </summary>
    [Serializable]
    public class DOERangRotate : DOERangVector
    {

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.RandRotate;
            }
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            return target.transform.DORotate(RC2Utill.GetRandomVector3(from, to), Duration);
        }
    }
}
