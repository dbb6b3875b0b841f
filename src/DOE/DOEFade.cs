using System;
using UnityEngine;
using DG.Tweening;

namespace DOE
{
    /// <summary>
    /// Fades the object's sprite to a fixed alpha. Inside namespace DOE this name stands for the
    /// creator, not the global DOEFade component.
    /// </summary>
    [Serializable]
    public class DOEFade : DOETweenCreator
    {
        protected float alpha;

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.Fade;
            }
        }

        /// <summary>
        /// Adds one float after the base fields: the alpha.
        /// </summary>
        public override void Translate(DOEDataProcessor p)
        {
            base.Translate(p);
            p.Float("Alpha", ref alpha);
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            return target.GetComponent<tk2dBaseSprite>().DOFade(alpha, Duration);
        }
    }
}
