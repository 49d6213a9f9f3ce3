/*
 * Tests each stage's target by aiming shots with timed taps, then reading Game's status (PlayStart
 * after a miss, StageEnd after a hit) along with the target's own state. Every wait adds to the
 * play time that the target's cycles are measured against.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Tan.Tween;
using UnityEngine;
using Xunit;

public class TargetTests : GameTest
{
    /// <summary>From the start of play: stops the horizontal line at the stage's aim and the vertical one after
    /// that many seconds of sway (0.1 s: x = 1.08, 0.16 s: x = 1.69, 1.1 s: x = -1.08), then waits until the shot lands.</summary>
    static void Shoot(float vertical)
    {
        Wait(1.5f);
        EngineHost.Tap();
        Wait(vertical);
        EngineHost.Tap();
        Wait(1);
    }

    static Game.Status Status => Find<Game>().GameStatus.Value;

    [Fact]
    public void EveryStageActivatesAndResetsItsTarget()
    {
        // Raising the furthest stage to the number of kinds lets StageNext in the pause menu reach
        // each one. The loop expects stage k to hold the k-th kind.
        ObscuredPrefs.SetInt("challengeStage", Scenes.TargetKinds.Length);
        Launch();
        Play();
        var stage = Find<StageController>();
        foreach (var kind in Scenes.TargetKinds)
        {
            Assert.IsType(kind, stage.Target);
            Assert.True(stage.Target.gameObject.activeInHierarchy);
            Wait(1);
            Click("PauseButton");
            Click("StageNext");
            Click("Resume");
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CircusRingIsHitOnlyInsideEveryRing()
    {
        StartAt(16);
        Launch();
        Play();
        // Freezing every ring at its start position makes the hit depend only on the aim, not on
        // where the rings have moved.
        foreach (var ring in Find<CircusRing>().GetComponentsInChildren<PositionTween>())
        {
            ring.Stop();
            ring.transform.localPosition = ring.fromLocalPos;
        }
        // x = 1.69 falls outside a ring, so play restarts; x = 1.08 passes inside all of them and
        // ends the stage.
        Shoot(0.16f);
        Assert.Equal(Game.Status.PlayStart, Status);
        Shoot(0.1f);
        Assert.Equal(Game.Status.StageEnd, Status);
        // The rings are fetched again after the hit. The same tweens must be stopped at stage end
        // and all playing again after a retry.
        var rings = Find<CircusRing>().GetComponentsInChildren<PositionTween>();
        Assert.DoesNotContain(rings, ring => ring.IsPlaying());
        Wait(2);
        Click("Retry");
        Wait(0.5f);
        Assert.All(rings, ring => Assert.True(ring.IsPlaying()));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TrafficLightCanBeHitOnlyOnItsLitLamp()
    {
        StartAt(17);
        Launch();
        Play();
        var lamps = Find<TrafficLight>().GetComponentsInChildren<CircleCollider2D>();
        // Each lamp's collider and sprite must be on or off together, so only the visible lamp can
        // be hit. The result is the names of the lit lamps, separated by spaces.
        string Lit()
        {
            Assert.All(lamps, lamp => Assert.Equal(lamp.enabled, lamp.GetComponent<SpriteRenderer>().enabled));
            return string.Join(" ", lamps.Where(lamp => lamp.enabled).Select(lamp => lamp.name));
        }
        Wait(0.1f);
        Assert.Equal("RedGlow", Lit());
        Wait(1.5f);
        Assert.Equal("YellowGlow", Lit());
        Wait(1.5f);
        Assert.Equal("GreenGlow", Lit());
        // Play time reaches 4.5 s at the first tap and 5.5 s at the second.
        Wait(1.4f);
        EngineHost.Tap();
        Wait(1);
        EngineHost.Tap();
        // The shot lands 6.5 s after play started, in yellow's second turn, and the light stops there.
        Wait(1);
        Assert.Equal(Game.Status.StageEnd, Status);
        Assert.Equal("YellowGlow", Lit());
        Wait(1.5f);
        Assert.Equal("YellowGlow", Lit());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TargetPanelIsHitOnlyWhileStanding()
    {
        StartAt(18);
        Launch();
        Play();
        Assert.All(Find<TargetPanel>().GetComponentsInChildren<PolygonCollider2D>(), panel => Assert.False(panel.enabled));
        // The left panel stands 0.6-2.2 s and 3.8-5.4 s after play starts, the right one 2.2-3.8 s and 5.4-7 s;
        // the shots land at 3.6 s (left) and 6.2 s (right).
        Shoot(1.1f);
        Assert.Equal(Game.Status.PlayStart, Status);
        Shoot(0.1f);
        Assert.Equal(Game.Status.StageEnd, Status);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ChoosableSavesDefaultOrHitChoiceAndChosenShowsIt()
    {
        StartAt(10);
        Launch();
        // A second entry on the same key, listing the choices the other way round.
        var target = Resources.FindObjectsOfTypeAll<ChosenTarget>().Single(t => t.GetType() == typeof(ChosenTarget));
        var reversed = target.chosen[0];
        reversed.chosenRenderer = new GameObject("Reversed").AddComponent<SpriteRenderer>();
        reversed.info = reversed.info.Reverse().ToArray();
        target.chosen = new[] { target.chosen[0], reversed };
        Play();
        // A hit reported before any shot has landed: the bullet has hit nothing.
        Find<Game>().GameStatus.SetValueAndForceNotify(Game.Status.PlayHit);
        // With nothing hit, the default, Cheese, is saved.
        Assert.Equal("Cheese", PlayerPrefs.GetString("topping"));
        Shoot(0.1f);
        Assert.Equal("Tomato", PlayerPrefs.GetString("topping"));
        Wait(1.5f);
        Click("Next");
        var chosen = ((ChosenTarget)Find<StageController>().Target).chosen[0].chosenRenderer;
        // The next stage shows the saved choice at a fixed position, and the reversed entry shows
        // it too.
        Assert.Equal("Tomato", chosen.sprite.name);
        Assert.Equal(new Vector3(0.5f, 2.5f), chosen.transform.position);
        Assert.Equal("Tomato", reversed.chosenRenderer.sprite.name);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CandleShowsTheSavedAimsAndKeepsOneGlowLoopEach()
    {
        void HitRetryAndHit()
        {
            ShootAtCentre();
            Wait(2);
            Click("Retry");
            ShootAtCentre();
            Wait(2);
        }
        StartAt(13);
        Launch();
        Play();
        HitRetryAndHit();
        var firstGlow = Find<FirstCandle>().transform.Find("LightGlow").GetComponent<SpriteRenderer>();
        // DOPause returns how many tweens it paused. One on the sprite and one on its transform
        // means the hits and the retry stacked no extra loops.
        Assert.Equal((1, 1), (firstGlow.DOPause(), firstGlow.transform.DOPause()));
        // Two Nexts, with one centre hit between them, move from the first candle's stage to the
        // one holding Candle.
        Click("Next");
        ShootAtCentre();
        Wait(2);
        Click("Next");
        HitRetryAndHit();
        var candle = Find<Candle>();
        Assert.Equal((1, 1), (candle.lightGlowSprite.DOPause(), candle.lightGlowSprite.transform.DOPause()));
        Assert.All(candle.memoryCandleLights, light =>
        {
            // Each remembered light must sit at rounded world position (0, 2) and carry one sprite
            // tween and one transform tween.
            Assert.Equal((0, 2), (Mathf.RoundToInt(light.candleLightTrans.position.x), Mathf.RoundToInt(light.candleLightTrans.position.y)));
            Assert.Equal((1, 1), (light.lightGlowSprite.DOPause(), light.lightGlowSprite.transform.DOPause()));
        });
        Assert.Empty(EngineHost.Errors);
    }
}
