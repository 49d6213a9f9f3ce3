/*
 * Records where each shot landed relative to the target and later redraws those shots as UI bullet
 * holes on the results screen. During play, MakeTargetBulletHole and MakeDefaultBulletHole each
 * append an offset from the target's position and spawn world effects from a shared pool, tracking
 * only the latest target hole. When the results UI opens, the offsets are replayed around the
 * target mark on the paper. At that point the world hole is hidden and the number of UI holes is
 * saved as the stage's bullet count. Stage start and target change both reset the UI holes and the
 * offsets.
 */
using DG.Tweening;
using EZObjectPools;
using System.Collections.Generic;
using Tan.Pool;
using Tan.Util;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class BulletHoleMaker : GameBehaviour
{
    public EZObjectPool uiBulletHolePool;
    public Sprite defaultSprite;

    /// <summary>
    /// The two lists are cleared together; relativeVectors holds one entry per shot in firing
    /// order, so its last entry is the most recent shot.
    /// </summary>
    List<GameObject> uiBulletHoles = new List<GameObject>();
    List<Vector2> relativeVectors = new List<Vector2>();

    [Inject] private StageController stage;
    [Inject] private PoolContainer pool;
    [Inject] private TargetPaper targetPaper;
    [Inject] private UIRoot uiRoot;

    /// <summary>
    /// Only the most recent target hole is referenced, and ClearBulletHole hides just that one.
    /// </summary>
    GameObject bulletHole;
    Camera mainCam;

    /// <summary>
    /// Copy of the inspector sprite, so ResetDefaultSprite can restore defaultSprite after the
    /// public field has been replaced.
    /// </summary>
    Sprite defaultSpriteCache;

    protected override void Awake()
    {
        base.Awake();

        mainCam = Camera.main;

        stage.targetChangeAsObservable.Subscribe(OnTargetChange);
        uiRoot.resultUIShowAsObservable.Subscribe(OnResultUIActive);
        defaultSpriteCache = defaultSprite;
    }

    protected override void OnStageStart()
    {
        ClearUIBulletHole();
        ClearBulletHole();
    }

    private void OnTargetChange(TargetBehaviour target)
    {
        ClearUIBulletHole();
        ClearBulletHole();
    }

    private void OnResultUIActive(Unit unit)
    {
        MakeUIBulletHole();
        ClearBulletHole();
        // The saved count equals the number of shots recorded since the last clear, because
        // MakeUIBulletHole adds one UI hole per offset.
        SaveClearBulletNum();
    }

    private void SaveClearBulletNum()
    {
        stageSaver.SaveClearBulletNumber(stageSaver.SavedCurrentStageID, uiBulletHoles.Count);
    }

    private void ClearUIBulletHole()
    {
        for (int i = 0; i < uiBulletHoles.Count; i++)
        {
            // Each hole is reparented to the pool object before deactivation, which takes it out
            // of the target paper's UI root.
            uiBulletHoles[i].transform.SetParent(uiBulletHolePool.transform);
            uiBulletHoles[i].SetActive(false);
        }
        uiBulletHoles.Clear();
        relativeVectors.Clear();
    }

    private void ClearBulletHole()
    {
        if (bulletHole != null)
        { 
            bulletHole.SetActive(false);
            bulletHole = null;
        }
    }

    public void MakeDefaultBulletHole(Vector3 to, Vector2 targetPos)
    {
        // Stores the aim's offset from the target so it can be redrawn around the paper mark; for
        // example, aim (2,3) with target (1,1) stores (1,2).
        relativeVectors.Add((Vector2)to - targetPos);
        pool.GetObject("Dust", to.Relate(0, 0, -5));
    }

    public void MakeTargetBulletHole(Vector3 to, Vector2 targetPos)
    {
        relativeVectors.Add((Vector2)to - targetPos);
        var go = pool.GetObject("BulletHole", to);
        // The sprite choice matches the target-hole branch in MakeUIBulletHole, so the in-game
        // hole and the results hole look the same.
        if (stage.Target.Info.IsDefaultBulletHole())
        {
            go.GetComponent<SpriteRenderer>().sprite = defaultSprite;
        }
        else
        {
            go.GetComponent<SpriteRenderer>().sprite = stage.Target.Info.BulletHole;

        }
        bulletHole = go;
        // Uses the same global scale factor that the UI target hole uses.
        go.transform.localScale = Vector2.one * InGameScaler.scale;
        pool.GetObject("Dust", to.Relate(0, 0, -5));
    }

    private void MakeUIBulletHole()
    {
        // Each offset is added to the mark's world position and converted back to screen space;
        // with the mark at (0,0) and offset (1,2), the UI hole sits at the screen point of (1,2).
        var targetMarkPosition = (Vector2)mainCam.ScreenToWorldPoint(targetPaper.GetTargetMarkTrans().position);
        for (int i = 0; i < relativeVectors.Count; i++)
        {
            Vector3 screenOfUIBulletHole = mainCam.WorldToScreenPoint(targetMarkPosition + relativeVectors[i]);
            GameObject go;
            uiBulletHolePool.TryGetNextObject(Vector3.zero, GetRandomZRotation(), out go);
            go.transform.position = screenOfUIBulletHole;

            var uiImage = go.GetComponent<Image>();
            var rt = go.GetComponent<RectTransform>();
            float uiBulletHoleScale;
            // Only the last recorded shot is drawn as a target hole, at full opacity with no
            // rotation. Earlier shots keep the random rotation from the pool request and get the
            // default sprite at half alpha, with a random scale between 0.8 and
            // InGameScaler.scale.
            if (IsTargetBulletHole(i)) //targetBulletHole
            {
                uiBulletHoleScale = InGameScaler.scale;
                if (stage.Target.Info.IsDefaultBulletHole())
                {
                    uiImage.sprite = defaultSprite;
                }
                else
                {
                    uiImage.sprite = stage.Target.Info.BulletHole;

                }
                go.transform.rotation = Quaternion.identity;
                uiImage.SetAlpha(1);
            }
            else //default bullethole
            {
                uiBulletHoleScale = Random.Range(0.8f, InGameScaler.scale);
                uiImage.sprite = defaultSprite;
                uiImage.SetAlpha(0.5f);
            }
            // The image is sized to the sprite first, and the chosen scale is then applied on top
            // as the local scale.
            uiImage.SetNativeSize();
            uiImage.UpdatePivot(rt);
            go.transform.localScale = new Vector2(uiBulletHoleScale, uiBulletHoleScale);
            rt.SetParent(targetPaper.GetUIBulletHolesRoot());
            uiBulletHoles.Add(go);
        }
    }

    /// <summary>
    /// True only for the last index; with three recorded shots, that is index 2.
    /// </summary>
    private bool IsTargetBulletHole(int index)
    {
        return index == relativeVectors.Count - 1;
    }

    private Quaternion GetRandomZRotation()
    {
        return Quaternion.Euler(0, 0, Random.Range(0f, 360f));
    }

    public int GetRelativeVectorCount()
    {
        return relativeVectors.Count;
    }

    public void ResetDefaultSprite()
    {
        defaultSprite = defaultSpriteCache;
    }
}
