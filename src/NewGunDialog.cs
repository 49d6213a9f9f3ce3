using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Tells which rifle was just won. The object stays active; only its panel shows and hides.
/// </summary>
public class NewGunDialog : MonoBehaviour
{
    public GameObject panel;
    public Image gunImage;
    public Text gunNameText;

    [Inject] RifleSaver rifleSaver = default;

    public bool IsShowing
    {
        get { return panel.activeSelf; }
    }

    void Awake()
    {
        Hide();
    }

    public void SetNewGun(RifleID id)
    {
        gunImage.sprite = rifleSaver.rifleDesign.Get(id).sprite;
        gunNameText.text = id.ToString();
    }

    public void Show()
    {
        panel.SetActive(true);
    }

    /// <summary>
    /// The close button's target.
    /// </summary>
    public void Hide()
    {
        panel.SetActive(false);
    }
}
