using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.Ui
{
    public class PointerFinishAnimationController : UnityEngine.MonoBehaviour
    {
        public void Play() { throw new System.NotImplementedException(); }
    }
}

namespace RC.Awards { }
namespace RC.EventsMgmt { }
