/*
 * Holds Inspector positions and target transforms; Shuffle accepts a completion callback.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Tan.Util;

public class Shuffler : MonoBehaviour {
    public Vector3[] pos;
    public Transform[] target;

    public void Shuffle(UnityEngine.Events.UnityAction OnComplete) {
    }
}
