using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DOE
{
    public class DOERangRotate : DOE.DOERangVector
    {
        public override DOETweenCreatorTypes Type { get { throw new System.NotImplementedException(); } }
        protected override DG.Tweening.Tween createTween(MonoBehaviour obj) { throw new System.NotImplementedException(); }
        public DOERangRotate() { }
    }
}

