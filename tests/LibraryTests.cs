/*
 * Exercises the shared library components one at a time: a period timer, a scheduled task queue, a
 * save-and-restore store, object pools, two kinds of singleton, cached coroutine waits, a particle
 * player, a test-function executer, two sprite animators and palette recolouring. Most tests build
 * components through Make, which fills inspector fields on an inactive object before activating
 * it, and SetPrivate, which writes non-public fields by reflection. Simulated time is advanced
 * with EngineHost.Step and Run, so each assertion reads state after a known amount of time.
 * Several tests finish by checking EngineHost.Errors, which is either empty or holds the one
 * expected message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using EZObjectPools;
using PrivoRio.ColorPalette;
using Tan.Coroutine;
using Tan.Particle;
using Tan.Pattern;
using Tan.Persistence;
using Tan.Pool;
using Tan.ScheduledTask;
using Tan.Scheduler;
using Tan.Test;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using Object = UnityEngine.Object;

public class LibraryTests : GameTest
{
    /// <summary>
    /// Bare component used only to host StartCoroutine in the Yielders test.
    /// </summary>
    public class Host : MonoBehaviour { }

    public class Solo : Singleton<Solo> { }

    public class Settings : SingletonScriptableObject<Settings> { }

    /// <summary>
    /// Counts OnTestExecution calls so the FunctionExecuter test can tell which probes were run.
    /// </summary>
    public class Probe : MonoBehaviour, ITestFunctionExecutable
    {
        public int runs;
        public void OnTestExecution() => runs++;
    }

    /// <summary>
    /// Records handled tasks in the order HandleTask receives them, which is what the booking-order
    /// assertions compare against.
    /// </summary>
    public class Tasker : ScheduledTasker<int>
    {
        public List<int> done = new List<int>();
        protected override void HandleTask(int task) => done.Add(task);
    }

    /// <summary>
    /// Scene-side object that the saver stores and rebuilds; its persistence id is the public id
    /// field, which SaveNew fills from GetNewPersistenceId.
    /// </summary>
    public class Coin : MonoBehaviour, IPersistenceIdentifiable
    {
        public int id, value;
        public int GetPersistenceId() => id;
        public void SetPersistenceId(int id) => this.id = id;
    }

    /// <summary>
    /// Stored form of a Coin; id is non-public but marked SerializeField so serializers that honour
    /// the attribute write it, while CoinSaver copies only value itself.
    /// </summary>
    public struct CoinModel : IPersistenceIdentifiable
    {
        [SerializeField] int id;
        public int value;
        public int GetPersistenceId() => id;
        public void SetPersistenceId(int id) => this.id = id;
    }

    /// <summary>
    /// Maps Coin and CoinModel both ways on top of the base mapping, which each override calls
    /// first, and collects each coin passed to SetObject so the test can read what was restored.
    /// </summary>
    public class CoinSaver : LoadNSaver<Coin, CoinModel>
    {
        public List<Coin> loaded = new List<Coin>();

        /// <summary>
        /// Builds each restored coin from the mapped prefab; the Coin component must be on the
        /// prefab root or GetComponent returns null.
        /// </summary>
        protected override Coin CreateObject(GameObject prefab) => Object.Instantiate(prefab).GetComponent<Coin>();

        protected override void SetObject(Coin coin, CoinModel model)
        {
            base.SetObject(coin, model);
            coin.value = model.value;
            loaded.Add(coin);
        }

        protected override void SetModel(ref CoinModel model, Coin coin)
        {
            base.SetModel(ref model, coin);
            model.value = coin.value;
        }
    }

    /// <summary>Adds the component to an inactive object, lets the test set its fields as the inspector would, then
    /// activates the object.</summary>
    static T Make<T>(string name, Action<T> setUp = null) where T : Component
    {
        var go = new GameObject(name);
        // Unity defers Awake and OnEnable of components added to an inactive object until it is
        // activated, so the values set by setUp are already in place when they run.
        go.SetActive(false);
        var component = go.AddComponent<T>();
        setUp?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// GetField with NonPublic does not find private fields declared on a base class, so owner must
    /// be the declaring type; a wrong name makes GetField return null and SetValue throw
    /// NullReferenceException.
    /// </summary>
    static void SetPrivate(object target, Type owner, string field, object value) =>
        owner.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    [Fact]
    public void TimerCountsDownAndCountsPeriodsPassedWhileClosed()
    {
        // A stamp 130 s old with a 60 s period covers two whole periods; the timer reports them in
        // a single onComplete call with 2, and the 10 s left over does not shorten the next
        // countdown, which still starts at 1:00.
        ObscuredPrefs.SetString("lastStampt", DateTime.Now.AddSeconds(-130).ToBinary().ToString());
        var completes = new List<int>();
        var timer = Make<Timer>("Timer", t =>
        {
            t.id = "t";
            t.time = 60;
            // Subscribed before activation, so the catch-up report made while the timer starts is
            // recorded.
            t.onComplete += completes.Add;
        });
        Assert.Equal(new[] { 2 }, completes);
        Assert.Equal((1, 0), (timer.Minute, timer.Second));
        // Just over one second later the display reads 0:59; a further 60 s completes one more
        // period, reported as 1.
        EngineHost.Run(1.05f);
        Assert.Equal((0, 59), (timer.Minute, timer.Second));
        EngineHost.Run(60);
        Assert.Equal(new[] { 2, 1 }, completes);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ScheduledTaskerRunsTasksInBookingOrderAndClearDropsPending()
    {
        var tasker = new GameObject("Tasker").AddComponent<Tasker>();
        // Capacity is 1 while two tasks are pending at once; both still run, so the queue holds
        // more than its starting size.
        tasker.startCapacity = 1;
        EngineHost.Step();
        // Task 2 is due at 0.1 s, before task 1 at 0.5 s, yet nothing has run by 0.3 s and both
        // have run by 0.6 s in order 1, 2: a later short delay waits behind an earlier long one.
        tasker.Book(1, 0.5f);
        tasker.Book(2, 0.1f);
        EngineHost.Run(0.3f);
        Assert.Empty(tasker.done);
        EngineHost.Run(0.3f);
        Assert.Equal(new[] { 1, 2 }, tasker.done);
        tasker.Book(3, 0.1f);
        // Clear drops the pending task 3, while a booking made afterwards, task 4, runs normally.
        tasker.Clear();
        EngineHost.Run(0.3f);
        tasker.Book(4, 0.1f);
        EngineHost.Run(0.3f);
        Assert.Equal(new[] { 1, 2, 4 }, tasker.done);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LoadNSaverRestoresSavedObjects()
    {
        var prefab = new GameObject("Coin").AddComponent<Coin>();
        // Builds a saver whose private map holds the one coin prefab; the field is declared on the
        // generic base, so SetPrivate is given that closed type. loadOnStart chooses whether the
        // saver restores its coins when it starts.
        CoinSaver NewSaver(string name, bool load) => Make<CoinSaver>(name, s =>
        {
            SetPrivate(s, typeof(LoadNSaver<Coin, CoinModel>), "map", new[] { new NamePrefabMap { prefab = prefab.gameObject } });
            s.loadOnStart = load;
        });
        // Each new coin takes the next id from the saver before it is saved, so the two Bank coins
        // get ids 1 and 2.
        Coin SaveNew(CoinSaver saver, int value)
        {
            var coin = new GameObject("Coin").AddComponent<Coin>();
            coin.id = saver.GetNewPersistenceId();
            coin.value = value;
            saver.Save(coin);
            return coin;
        }
        var bank = NewSaver("Bank", false);
        var coins = new[] { 7, 9 }.Select(value => SaveNew(bank, value)).ToArray();
        // Saving coin 1 again replaces its stored value 7 with 8 instead of adding a third entry,
        // as the restore below shows.
        coins[0].value = 8;
        bank.Save(coins[0]);
        // Ids 1 and 2 are taken, so the next new id is 3.
        Assert.Equal(3, bank.GetNewPersistenceId());
        // A saver on another object numbers its own coins from 1 and keeps them apart.
        SaveNew(NewSaver("Purse", false), 5);

        // A fresh saver with the name Bank finds what the first Bank saved, without the Purse
        // coin; the Step lets its load on start run, building coins through CreateObject and
        // SetObject.
        var restored = NewSaver("Bank", true);
        EngineHost.Step();
        Assert.Equal(new[] { (1, 8), (2, 9) }, restored.loaded.Select(c => (c.id, c.value)));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PoolsRegisterWithTheirContainerAndUnknownNameIsLogged()
    {
        var container = new GameObject("***PoolContainer").AddComponent<PoolContainer>();
        var elsewhere = new GameObject("Effects");
        // Dust sits under the container and Smoke under an unrelated object; both can be fetched
        // later, so registering does not depend on being the container's child.
        foreach (var (name, parent) in new[] { ("Dust", container.gameObject), ("Smoke", elsewhere) })
        {
            Make<EZObjectPool>(name, p =>
            {
                p.transform.SetParent(parent.transform, false);
                p.template = new GameObject(name + "Template");
                // Template and Pool are both in place before Make activates the pool object.
                p.gameObject.AddComponent<Pool>();
            });
        }
        // GetObject with a position places the fetched copy there; without one it still returns a
        // clone of the template.
        Assert.Equal(new Vector3(1, 2), container.GetObject("Dust", new Vector3(1, 2)).transform.position);
        Assert.Equal("SmokeTemplate(Clone)", container.GetObject("Smoke").name);
        // An unknown name returns null and logs exactly one error, the one checked below.
        Assert.Null(container.GetObject("Fire"));
        Assert.Equal("[ TAN E ][ Pool ] : Fire key is not exsit in the pools", Assert.Single(EngineHost.Errors));
    }

    [Fact]
    public void SingletonFindsOrMakesOneInstance()
    {
        // With no Solo in the scene, Instance creates one named after the type, and a second read
        // returns that same object.
        var made = Solo.Instance;
        Assert.Equal(typeof(Solo).ToString(), made.name);
        Assert.Same(made, Solo.Instance);
        Object.Destroy(made.gameObject);
        // With two Solos present, Instance returns A, the first one added, and logs one error for
        // the extra.
        new GameObject("A").AddComponent<Solo>();
        new GameObject("B").AddComponent<Solo>();
        Assert.Equal("A", Solo.Instance.name);
        Assert.Equal("There is more than one Solo in the scene.", Assert.Single(EngineHost.Errors));
    }

    [Fact]
    public void SingletonScriptableObjectFindsLoadedAssetOnly()
    {
        // Instance is typed as a UnityEngine.Object, so == uses Unity's null check; unlike
        // Singleton, nothing is created when no instance exists.
        Assert.True(Settings.Instance == null);
        var settings = ScriptableObject.CreateInstance<Settings>();
        Assert.Same(settings, Settings.Instance);
        // After the first instance is destroyed, Instance finds the new one rather than holding on
        // to the destroyed one.
        Object.Destroy(settings);
        var replacement = ScriptableObject.CreateInstance<Settings>();
        Assert.Same(replacement, Settings.Instance);
    }

    [Fact]
    public void YieldersCacheWaitsAndRealSecondsIgnoreTimeScale()
    {
        // Equal durations return the same cached wait object.
        Assert.Same(Yielders.WaitForSeconds(0.5f), Yielders.WaitForSeconds(0.5f));
        bool done = false;
        IEnumerator Routine()
        {
            yield return Yielders.WaitForRealSeconds(0.5f);
            done = true;
        }
        // With timeScale 0, scaled time stands still, so the routine finishing between 0.4 s and
        // 0.6 s shows WaitForRealSeconds counts unscaled time.
        Time.timeScale = 0;
        new GameObject("Host").AddComponent<Host>().StartCoroutine(Routine());
        EngineHost.Run(0.4f);
        Assert.False(done);
        EngineHost.Run(0.2f);
        Assert.True(done);
    }

    [Fact]
    public void ParticlePlayerStopsEmittingThenDeactivatesUnlessRestarted()
    {
        var particle = new GameObject("Sparks").AddComponent<ParticleSystem>();
        // main and emission are module structs that write through to their particle system, so
        // setting fields on these local copies changes the system.
        var main = particle.main;
        main.startLifetime = 1;
        var emission = particle.emission;
        emission.rateOverTime = 30;
        var player = Make<ParticlePlayer>("Player", p => p.particle = particle);
        // StopSimulation sets the emission rate to 0 at once.
        player.StopSimulation();
        Assert.Equal(0, particle.emission.rateOverTime.constant);
        EngineHost.Run(0.5f);
        // Restarting 0.5 s after the stop restores the rate of 30 and keeps the object active 1.5
        // s after the stop, past the 1 s particle lifetime.
        player.StartSimulation();
        EngineHost.Run(1);
        Assert.True(particle.gameObject.activeSelf);
        Assert.Equal(30, particle.emission.rateOverTime.constant);
        player.StopSimulation();
        // Left stopped for 1.1 s, longer than the 1 s lifetime, the player deactivates the
        // particle object.
        EngineHost.Run(1.1f);
        Assert.False(particle.gameObject.activeSelf);
    }

    [Fact]
    public void FunctionExecuterRunsTestFunctionsPresentAtAwake()
    {
        Probe probe = null;
        // The first probe is added in setUp, before activation, and the second after it; only the
        // first runs on Execute, so the executer runs the functions it found when it woke.
        var executer = Make<FunctionExecuter>("Tests", e =>
        {
            probe = e.gameObject.AddComponent<Probe>();
            e.functions = new UnityEvent();
        });
        var late = executer.gameObject.AddComponent<Probe>();
        executer.Execute();
        Assert.Equal((1, 0), (probe.runs, late.runs));
    }

    [Fact]
    public void SpriteFlashAnimatorFadesOnceOrLoopsUntilStopped()
    {
        var flash = Make<SpriteFlashAnimator>("Flash", f =>
        {
            f.gameObject.AddComponent<SpriteRenderer>();
            // curve is private, so reflection sets it to a linear ramp from 0 to 1.
            SetPrivate(f, typeof(SpriteFlashAnimator), "curve", AnimationCurve.Linear(0, 0, 1, 1));
        });
        var sprite = flash.GetComponent<SpriteRenderer>();
        // Play(1, 0, 0.5) shows alpha 1 at once and fades to 0 over 0.5 s; without looping it is
        // still 0 at 0.75 s.
        flash.Play(1, 0, 0.5f);
        Assert.Equal(1, sprite.color.a);
        EngineHost.Run(0.75f);
        Assert.Equal(0, sprite.color.a);
        // The second looping Play at 0.2 s starts the loop over; 0.75 s later is one and a half
        // 0.5 s cycles, which on the linear curve leaves alpha near 0.5.
        flash.Play(0, 1, 0.5f, true);
        EngineHost.Run(0.2f);
        flash.Play(0, 1, 0.5f, true);
        EngineHost.Run(0.75f);
        float alpha = sprite.color.a;
        Assert.InRange(alpha, 0.4f, 0.6f);
        // Stop freezes alpha where it is: no reset and no further animation.
        flash.Stop();
        EngineHost.Run(0.5f);
        Assert.Equal(alpha, sprite.color.a);
    }

    [Fact]
    public void SpriteMaskProgresserSnapsOrMovesFromWhereItIs()
    {
        var mask = Make<SpriteMaskProgresser>("Mask", m =>
        {
            m.endLocalPos = new Vector3(10, 0);
            m.progressCurve = AnimationCurve.Linear(0, 0, 1, 1);
        });
        // Without a duration the mask snaps: 0.3 of the way from the origin to (10, 0) is (3, 0).
        mask.Progress(0.3f);
        Assert.Equal(new Vector3(3, 0), mask.transform.localPosition);
        // With a 1 s duration it moves from where it is: from 3 toward 8, half way after 0.5 s is
        // 3 + 5 × 0.5 = 5.5.
        mask.Progress(0.8f, 1);
        EngineHost.Run(0.5f);
        Assert.Equal(5.5f, mask.transform.localPosition.x, 3);
        // Back toward 0 from 5.5, half way after 0.5 s is 5.5 × 0.5 = 2.75.
        mask.Progress(0, 1);
        EngineHost.Run(0.5f);
        Assert.Equal(2.75f, mask.transform.localPosition.x, 3);
    }

    [Fact]
    public void PaletteUtilsRecoloursActivePaletteObjectsWithHexColours()
    {
        var palette = ScriptableObject.CreateInstance<ColorPaletteData>();
        // FF8000 is red 255, green 128, blue 0; the Color32 check compares bytes, so 128 / 255 is
        // never compared as a float.
        palette.colors.Add(ColorUtils.HexToColor("FF8000"));
        // One painted object is active and one inactive; only the active one is recoloured, the
        // other keeps the SpriteRenderer default of white.
        var painted = new[] { true, false }.Select(active =>
        {
            var go = new GameObject("Painted");
            go.AddComponent<ColorPaletteObject>().palette = palette;
            go.SetActive(active);
            return go.AddComponent<SpriteRenderer>();
        }).ToArray();
        PaletteUtils.UpdatePaletteObjectsInCurrentScene();
        Assert.Equal("FF8000", ColorUtils.ColorToHex(painted[0].color));
        Assert.Equal(new Color32(255, 128, 0, 255), (Color32)painted[0].color);
        Assert.Equal(Color.white, painted[1].color);
    }
}
