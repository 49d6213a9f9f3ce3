/*
 * Zenject installer that registers scene components as single instances, found by GameObject name.
 * It also registers two inspector-assigned selectors, two aim lines told apart by ID, and an array
 * of rifle injectors. Classes with [Inject] fields receive these instances.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using Zenject;

public class KMInstaller : MonoInstaller
{
    public StageSelector stageSelector;
    public RifleSelector rifleSelector;

    public override void InstallBindings()
    {
        // Each name must match a scene object exactly, for example "NextOrCommingSoon" and
        // "***PoolContainer"; a missing one makes Find return null, and GetComponent then throws.
        Container.BindInstance(GameObject.Find("Game").GetComponent<Game>());
        Container.BindInstance(GameObject.Find("RifleScope").GetComponent<Scope>());
        Container.BindInstance(GameObject.Find("Sniper").GetComponent<Sniper>());
        // StageController and StageSaver share one GameObject, as do RifleSaver and
        // RifleController below.
        GameObject stageController = GameObject.Find("StageController");
        Container.BindInstance(stageController.GetComponent<StageController>());
        Container.BindInstance(stageController.GetComponent<StageSaver>());
        Container.BindInstance(GameObject.Find("Bullet").GetComponent<Bullet>());
        Container.BindInstance(GameObject.Find("***PoolContainer").GetComponent<Tan.Pool.PoolContainer>());
        Container.BindInstance(GameObject.Find("BulletHoleMaker").GetComponent<BulletHoleMaker>());
        Container.BindInstance(GameObject.Find("NextOrCommingSoon").GetComponent<NextOrComingSoon>());
        Container.BindInstance(GameObject.Find("UIRoot").GetComponent<UIRoot>());
        Container.BindInstance(GameObject.Find("TargetPaper").GetComponent<TargetPaper>());
        Container.BindInstance(GameObject.Find("AdsSkip").GetComponent<AdsSkip>());
        Container.BindInstance(GameObject.Find("AdsReload").GetComponent<AdsReload>());
        Container.BindInstance(GameObject.Find("Cartridge").GetComponent<Cartridge>());

        // These come from inspector fields rather than a scene search.
        Container.BindInstance(stageSelector);
        Container.BindInstance(rifleSelector);

        GameObject rifleController = GameObject.Find("RifleController");
        Container.BindInstance(rifleController.GetComponent<RifleSaver>());
        Container.BindInstance(rifleController.GetComponent<RifleController>());

        // Both are AimLine, so consumers must inject with the matching ID to get the right one.
        Container.BindInstance(GameObject.Find("HorizontalAimLine").GetComponent<AimLine>()).WithId("HorizontalAim");
        Container.BindInstance(GameObject.Find("VerticalAimLine").GetComponent<AimLine>()).WithId("VerticalAim");

        BindSkinLogics();
    }

    private void BindSkinLogics()
    {
        DefaultRifleInjector defaultRifleInjector = new DefaultRifleInjector();
        // Slot = rifle id - 1: cat, vintage1 and vintage2 have their own injectors, the other nine
        // slots share one DefaultRifleInjector instance, which the loop below initializes nine times.
        RifleInjector[] injectors = new RifleInjector[]
        {
            defaultRifleInjector, new CatRifleInjector(), new VintageIRifleInjector(), new VintageIIRifleInjector(),
            defaultRifleInjector, defaultRifleInjector, defaultRifleInjector, defaultRifleInjector,
            defaultRifleInjector, defaultRifleInjector, defaultRifleInjector, defaultRifleInjector
        };
        // Each entry is cast to IInitializable, so every injector type must implement it or the
        // cast throws InvalidCastException.
        for(int i = 0; i < injectors.Length; i++)
        {
            ((IInitializable)injectors[i]).Initialize();
        }

		// Bound as RifleInjector[], so consumers receive the whole array.
		Container.BindInstance(injectors);
    }
}
