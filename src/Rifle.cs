/*
 * Per-rifle asset data: ID, sprites for the rifle, bullet hole and aim lines, trail gradient,
 * speed, capacity and sound names.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "rifle", menuName = "Rifle/Create", order = 10)]
public class Rifle : ScriptableObject
{
    public RifleID id;

    [PreviewSprite]
    [SerializeField]
    public Sprite sprite;

    [PreviewSprite]
    [SerializeField]
    public Sprite bulletHole;

    [PreviewSprite]
    [SerializeField]
    public Sprite horizontalAim;

    [PreviewSprite]
    [SerializeField]
    public Sprite verticalAim;

    public Gradient bulletTrail;

    /// <summary>
    /// RollableDistanceText reads this as a percentage: flight time scales by 100 / speed, so 200
    /// halves it.
    /// </summary>
    [Range(100, 1000)]
    public int speed = 100;
    [Range(12, 50)]
    public int capacity = 15;

    public string aimSound = "aim";
    public string shootSound = "shoot";
    public string hitSound = "hit";
    public string missSound = "miss";
}
