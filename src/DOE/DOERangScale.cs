using System;
using UnityEngine;
using DG.Tweening;
using RC2;

namespace DOE
{
    /// <summary>
    /// Scales the object to a scale picked between from and to for each tween.
    /// </summary>
    [Serializable]
    public class DOERangScale : DOERangVector
    {

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.RandScale;
            }
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            return target.transform.DOScale(RC2Utill.GetRandomVector3(from, to), Duration);
        }
    }
}
