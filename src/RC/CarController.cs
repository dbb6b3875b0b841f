using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class CarController : UnityEngine.MonoBehaviour
    {
        public static BtnJetState btnJetState;
        public enum BtnJetState
        {
            Normal
        }
    }
}

