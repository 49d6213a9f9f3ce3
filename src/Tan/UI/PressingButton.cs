namespace Tan.UI
{
    /// <summary>
    /// A Button type the game finds by type only.
    /// </summary>
    public class PressingButton : UnityEngine.UI.Button
    {
    }
}
