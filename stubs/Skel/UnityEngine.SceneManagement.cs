using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static UnityEngine.AsyncOperation LoadSceneAsync(string sceneName) { throw new System.NotImplementedException(); }
    }
}

