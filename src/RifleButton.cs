using UnityEngine;
using UnityEngine.Events;
using Zenject;

/// <summary>
/// The rifle icon's button: tells its listeners, then opens the pause menu with the rifle selector.
/// </summary>
public class RifleButton : MonoBehaviour
{
    public UnityEvent onClick = new UnityEvent();

    [Inject] Game game = default;

    public void OnClick()
    {
        onClick.Invoke();
        game.Pause();
    }
}
