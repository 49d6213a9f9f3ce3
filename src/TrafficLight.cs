/*
 * Target that cycles lights in the inspector sequence, one lit at a time. Each light's collider is
 * enabled only while its glow shows, so only the lit light can be hit. Reset starts the cycle as a
 * coroutine held in playSequence, and a hit stops it, leaving the current light lit.
 */
using System.Collections;
using Tan.Coroutine;
using Tan.Util;
using UnityEngine;
using UniRx;

public class TrafficLight : TargetBehaviour
{
	private SpriteRenderer redGlowSprite;
    private CircleCollider2D redCollider;

    private SpriteRenderer yellowGlowSprite;
    private CircleCollider2D yellowCollider;

    private SpriteRenderer greenGlowSprite;
    private CircleCollider2D greenCollider;

    public enum TrafficLightType { red, yellow, green }
    /// <summary>
    /// Must not be empty: with no entries the outer loop never yields and blocks the frame.
    /// Repeated entries such as red, yellow, red are allowed.
    /// </summary>
    public TrafficLightType[] sequence;
	/// <summary>
	/// Seconds each entry stays lit.
	/// </summary>
	public float lightChangeInterval;

    private Coroutine playSequence;

    protected override void Awake()
    {
        redGlowSprite = Util.FindDeeply(transform, "RedGlow").GetComponent<SpriteRenderer>();
        redCollider = redGlowSprite.GetComponent<CircleCollider2D>();

        yellowGlowSprite = Util.FindDeeply(transform, "YellowGlow").GetComponent<SpriteRenderer>();
        yellowCollider = yellowGlowSprite.GetComponent<CircleCollider2D>();

        greenGlowSprite = Util.FindDeeply(transform, "GreenGlow").GetComponent<SpriteRenderer>();
        greenCollider = greenGlowSprite.GetComponent<CircleCollider2D>();

        base.Awake();
    }

    protected override void OnPlayHit()
    {
        this.StopCoroutineSingleton(playSequence);
    }

    protected override void OnReset()
    {
        base.OnReset();
        this.StartCoroutineSingleton(ref playSequence, PlaySequence());
    }

    private IEnumerator PlaySequence()
    {
        while(true)
        {
            for(int i = 0; i < sequence.Length; i++)
            {
                // Clearing all lights first keeps exactly one light on per step.
                TurnAllOff();
                TurnOn(sequence[i]);
                yield return Yielders.WaitForSeconds(lightChangeInterval);
            }
        }
    }

    private void TurnOn(TrafficLightType lightType)
    {
        switch(lightType)
        {
            case TrafficLightType.red:
                // Collider and glow are switched together, so hittability always matches
                // visibility.
                redCollider.enabled = redGlowSprite.enabled = true;
                break;

            case TrafficLightType.yellow:
                yellowCollider.enabled = yellowGlowSprite.enabled = true;
                break;

            case TrafficLightType.green:
                greenCollider.enabled = greenGlowSprite.enabled = true;
                break;
        }
    }

    private void TurnAllOff()
    {
        // The chained assignment sets all six to false.
        redCollider.enabled = redGlowSprite.enabled = yellowCollider.enabled = yellowGlowSprite.enabled = greenCollider.enabled = greenGlowSprite.enabled = false;
    }
}
