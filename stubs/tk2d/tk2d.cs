// Stand-in for 2D Toolkit (tk2d), not the toolkit itself: the text mesh, sprites and UI button
// that the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    // What the mesh shows: the text as of the last Commit.
    public string shownText { get; private set; } = "";

    public void Commit() => shownText = text;
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action<tk2dUIItem> OnClickUIItem;

    // The user presses this button.
    public void Click() => OnClickUIItem?.Invoke(this);
}

public class tk2dSprite : MonoBehaviour
{
    // The names in the sprite's collection, given by the host; spriteId selects one.
    public List<string> spriteNames = new();
    public int spriteId;

    public int GetSpriteIdByName(string name) => spriteNames.IndexOf(name);
    public string spriteName => spriteId >= 0 && spriteId < spriteNames.Count ? spriteNames[spriteId] : "";
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
}
