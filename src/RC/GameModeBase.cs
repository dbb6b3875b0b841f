using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class GameModeBase
    {
        public RC.CoreData.GameModeId Id { get; }
        public bool Savable { get; }
        public bool CanChangeCockpit { get; }
        public void OnFinishFlag() { throw new System.NotImplementedException(); }
        public void ReturnToGame() { throw new System.NotImplementedException(); }
        public RC.GameMode.IDataOfGameMode Data { get; }
    }
}

