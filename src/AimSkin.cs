/*
 * Maps each skin object to the rifle ID written as its name, then swaps which skin is current.
 * PutOn deactivates every skin and records the matching one without activating it, so Show must
 * follow to make it visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class AimSkin : MonoBehaviour {

    public GameObject[] skins;

    Dictionary<int, GameObject> aimDic = new Dictionary<int, GameObject>();

    GameObject currentSkin;

    private void Awake()
    {
        for (int i = 0; i < skins.Length; i++)
        {
            // Each skin's name must parse as an integer, and a repeated name makes Add throw.
            aimDic.Add(int.Parse(skins[i].gameObject.name), skins[i].gameObject);
        }
    }

    public void PutOn(int rifleID)
    {
        TakeOffAll();
        GameObject newGo;
        // An unknown ID leaves currentSkin null, so Show and Hide then do nothing.
        aimDic.TryGetValue(rifleID, out newGo);
        currentSkin = newGo;
    }

    void TakeOffAll()
    {
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].gameObject.SetActive(false);
        }
    }

    public void TakeOff()
    {
        if (currentSkin != null) currentSkin.SetActive(false);
        currentSkin = null;
    }

    public void Show()
    {
        if (currentSkin != null) currentSkin.SetActive(true);
    }

    public void Hide()
    {
        if (currentSkin != null) currentSkin.SetActive(false);
    }

}
