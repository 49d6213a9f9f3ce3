/*
 * On each reset, every configured entry reads its preference, falling back to its default. It then
 * finds the info record whose prefValue matches and applies that record's sprite and world
 * position to its renderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChosenTarget : TargetBehaviour {
    public Chosen[] chosen;

    protected override void OnReset () {
        base.OnReset ();
        ShowChosen ();
    }

    protected void ShowChosen () {
        for (int i = 0; i < chosen.Length; i++) {
            string value = PlayerPrefs.GetString (chosen [i].chosenPrefKey, chosen [i].defaultPrefValue);
            // IndexOf returns -1 when no record matches, so each saved or default value must
            // appear in that entry's info array for the lookup below to work.
            int index = IndexOf (i, value);
            chosen [i].chosenRenderer.sprite = chosen [i].info [index].sprite;
            chosen [i].chosenRenderer.transform.position = chosen [i].info [index].pos;
        }
    }

    /// <summary>
    /// The search runs over the info array of chosen entry i only and returns the match's index
    /// within it.
    /// </summary>
    protected int IndexOf (int i, string prefValue) {
        for (int j = 0; j < chosen [i].info.Length; j++) {
            if (chosen [i].info [j].prefValue.Equals (prefValue, System.StringComparison.Ordinal)) {
                return j;
            }
        }
        return -1;
    }

    [System.Serializable]
    public struct Chosen {
        public string chosenPrefKey;
        public string defaultPrefValue;
        public SpriteRenderer chosenRenderer;
        public ChosenInfo[] info;
    }
    [System.Serializable]
    public struct ChosenInfo {
        public string prefValue;
        public Sprite sprite;
        public Vector3 pos;
    }
}
