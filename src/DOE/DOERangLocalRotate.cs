using System;
using UnityEngine;
using DG.Tweening;
using RC2;

namespace DOE
{
    /// <summary>
    /// Rotates the object, in its parent's space, to Euler angles picked between from and to for each tween.
    /// </summary>
    [Serializable]
    public class DOERangLocalRotate : DOERangVector
    {

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.RandLocalRotate;
            }
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            return target.transform.DOLocalRotate(RC2Utill.GetRandomVector3(from, to), Duration);
        }
    }
}
