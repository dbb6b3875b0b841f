// Stands in for 2D Toolkit (tk2d): sprites with a colour and a sprite id checked against their collection,
// sliced sprites with dimensions, text meshes and the UI item's click. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    /// <summary>The sprites of the collection are the ids 0 to Count - 1.</summary>
    public int Count;

    public bool IsValidSpriteId(int id)
    {
        return id >= 0 && id < Count;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField]
    tk2dSpriteCollectionData collection;

    [SerializeField]
    Color _color = new Color(1, 1, 1, 1);

    [SerializeField]
    int _spriteId;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
    }

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField]
    Vector2 _dimensions;

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField]
    string _text = "";

    [SerializeField]
    Color _color = new Color(1, 1, 1, 1);

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    [SerializeField]
    Vector3 _scale = Vector3.one;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    /// <summary>
    /// Size of str at scale 1. No font is loaded: every character advances CharacterWidth and every
    /// line is LineHeight high.
    /// </summary>
    public Vector2 GetMeshDimensionsForString(string str)
    {
        string[] lines = str.Split('\n');
        int longest = 0;
        foreach (string line in lines)
        {
            longest = Math.Max(longest, line.Length);
        }
        return new Vector2(longest * CharacterWidth, lines.Length * LineHeight);
    }

    public const float CharacterWidth = 0.5f;
    public const float LineHeight = 1f;

    /// <summary>The text the mesh shows: what text held at the last Commit (host/tests only).</summary>
    public string CommittedText { get; private set; }

    /// <summary>Rebuilds the mesh from the current text at once.</summary>
    public void Commit()
    {
        CommittedText = _text;
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>A tap on the item: the host and tests call this to raise OnClick, as touch input would.</summary>
    public void SimulateClick()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
