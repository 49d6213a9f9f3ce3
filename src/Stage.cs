/*
 * Per-stage asset: ID, target info, aim and sway vectors, and a delay of 1 to 5 before the result
 * UI shows.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "stage", menuName = "Stage/Create", order = 10)]
public class Stage : ScriptableObject
{
    public int id;
    public TargetInfo target;
    public Vector2 horizontalAim = new Vector2(0, 2);
    public Vector2 swayHorizontal = new Vector2(0, 3.5f);
    public Vector2 verticalAim = Vector2.zero;
    public Vector2 swayVertical = new Vector2(3.5f, 0);

    [Range(1, 5)]
    public float resultUIShowDelay = 1;
}
