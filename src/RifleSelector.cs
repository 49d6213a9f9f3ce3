using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Pause menu page of rifles; an owned page becomes the selected rifle, a locked one shows its
/// purchase buttons.
/// </summary>
public class RifleSelector : MonoBehaviour
{
    public RifleID SelectedRifle;
    public Text rifleText;
    public Image rifleImage;
    public RifleAdsPurchaser[] adsPurchasers;
    public RifleIAPPurchaser[] iapPurchasers;

    [Inject] RifleSaver rifleSaver = default;

    private RifleID page;

    void OnEnable()
    {
        SelectedRifle = page = rifleSaver.SavedCurrentRifle;
        UpdateUI();
    }

    public void Next()
    {
        page = (RifleID)((int)page % rifleSaver.rifleDesign.Count + 1);
        UpdateUI();
    }

    public void Previous()
    {
        int count = rifleSaver.rifleDesign.Count;
        page = (RifleID)(((int)page + count - 2) % count + 1);
        UpdateUI();
    }

    /// <summary>
    /// Also called after a purchase, so a page that just became owned is selected.
    /// </summary>
    public void UpdateUI()
    {
        bool isOwn = rifleSaver.IsOwn(page);
        if (isOwn)
        {
            SelectedRifle = page;
        }

        rifleText.text = page + (isOwn ? " OWNED" : " LOCKED");
        rifleImage.sprite = rifleSaver.rifleDesign.Get(page).sprite;

        foreach (var purchaser in adsPurchasers)
        {
            purchaser.gameObject.SetActive(!isOwn && purchaser.rifleID == page);
        }
        foreach (var purchaser in iapPurchasers)
        {
            purchaser.gameObject.SetActive(!isOwn && purchaser.rifleID == page);
        }
    }
}
