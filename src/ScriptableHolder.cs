/*
 * Holds inspector references to the stage and rifle design assets.
 */
using UnityEngine;

public class ScriptableHolder : MonoBehaviour
{
    public StageDesign stageDesign;
    public RifleDesign rifleDesign;
}
