using System;
using UnityEngine;
using DG.Tweening;

namespace DOE
{
    /// <summary>
    /// Scales the object to a fixed scale.
    /// </summary>
    [Serializable]
    public class DOEScale : DOETweenCreator
    {
        protected Vector3 scale;

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.Scale;
            }
        }

        /// <summary>
        /// Adds three floats after the base fields: the scale.
        /// </summary>
        public override void Translate(DOEDataProcessor p)
        {
            base.Translate(p);
            p.Vector3("Scale", ref scale);
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            return target.transform.DOScale(scale, Duration);
        }
    }
}
