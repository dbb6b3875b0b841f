using System;
using UnityEngine;
using DG.Tweening;

namespace DOE
{
    /// <summary>
    /// Fades the object's sprite to an alpha picked between from and to for each tween.
    /// </summary>
    [Serializable]
    public class DOERangFade : DOETweenCreator
    {
        protected float from;
        protected float to;

        public override DOETweenCreatorTypes Type
        {
            get
            {
                return DOETweenCreatorTypes.RandFade;
            }
        }

        /// <summary>
        /// Adds two floats after the base fields: from then to.
        /// </summary>
        public override void Translate(DOEDataProcessor p)
        {
            base.Translate(p);
            p.RangFloat("Alpha", ref from, ref to);
        }

        protected override Tween createTween(MonoBehaviour target)
        {
            return target.GetComponent<tk2dBaseSprite>().DOFade(UnityEngine.Random.Range(from, to), Duration);
        }
    }
}
