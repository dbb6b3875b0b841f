using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : UnityEngine.MonoBehaviour
{
    public void ClearPoints() { throw new System.NotImplementedException(); }
    public void AddPointWorldSpace(int index, UnityEngine.Vector3 position, UnityEngine.Vector3 outCtrl) { throw new System.NotImplementedException(); }
    public void SetPointWorldSpace(int index, UnityEngine.Vector3 position, UnityEngine.Vector3 tangent) { throw new System.NotImplementedException(); }
    public void RefreshMesh() { throw new System.NotImplementedException(); }
}

public class tk2dBaseSprite : UnityEngine.MonoBehaviour
{
    public int spriteId { get; set; }
    public void SetSprite(int newSpriteId) { throw new System.NotImplementedException(); }
    public UnityEngine.Color color { get; set; }
    public tk2dSpriteCollectionData Collection { get; }
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public UnityEngine.Vector2 dimensions { get; set; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteCollectionData : UnityEngine.MonoBehaviour
{
    public bool IsValidSpriteId(int id) { throw new System.NotImplementedException(); }
}

public class tk2dTextMesh : UnityEngine.MonoBehaviour
{
    public string text { get; set; }
    public void Commit() { throw new System.NotImplementedException(); }
    public UnityEngine.Color color { get; set; }
}

public class tk2dUIItem : UnityEngine.MonoBehaviour
{
    public Action OnClick;
}
