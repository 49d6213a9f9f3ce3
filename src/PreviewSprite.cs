using UnityEngine;

/// <summary>
/// Marks a Sprite field to be drawn with a preview in the inspector; no effect at run time.
/// </summary>
public class PreviewSpriteAttribute : PropertyAttribute
{
}
