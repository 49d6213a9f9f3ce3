/*
 * Applies a rifle's design data to the shooting components in the scene. Initialize, called
 * through Zenject's IInitializable, finds each component by object name; PutOn then copies speed,
 * capacity, sprites, sounds and trail colours onto them and selects the aim skin, and TakeOff
 * removes that skin. PutOn relies on Initialize having run first.
 */
using UnityEngine;
using Zenject;

public class RifleInjector : IInitializable
{
    protected Sniper sniper;
    protected Cartridge cartridge;
    protected Bullet bullet;
    protected AimLine horizontalAim;
    protected AimLine verticalAim;
    protected BulletHoleMaker bulletHoleMaker;
    protected TrailRenderer projectile;
    protected RollableDistanceText rollableDistText;
    protected AimSkin aimSkin;

    public virtual void PutOn(Rifle rifle)
    {
        // Speed goes to both the distance text and the bullet so the shown distance and the shot
        // use the same value.
        rollableDistText.SetBulletSpeed(rifle.speed);
        bullet.SetBulletSpeed(rifle.speed);
        cartridge.SetCapacity(rifle.capacity);
        bulletHoleMaker.defaultSprite = rifle.bulletHole;
        horizontalAim.SetSprite(rifle.horizontalAim);
        verticalAim.SetSprite(rifle.verticalAim);
        // Both aim lines share one aim sound.
        horizontalAim.aimSound = verticalAim.aimSound = rifle.aimSound;
        sniper.shootSound = rifle.shootSound;
        bullet.hitSound = rifle.hitSound;
        bullet.missSound = rifle.missSound;
        projectile.colorGradient = rifle.bulletTrail;
        // The aim skin is looked up by the numeric rifle ID.
        aimSkin.PutOn((int)rifle.id);
    }

    public virtual void TakeOff()
    {
        aimSkin.TakeOff();
    }

	void IInitializable.Initialize()
	{
		// Each lookup needs an active object with exactly this name holding the component.
		sniper = GameObject.Find("Sniper").GetComponent<Sniper>();
		horizontalAim = GameObject.Find("HorizontalAimLine").GetComponent<AimLine>();
		verticalAim = GameObject.Find("VerticalAimLine").GetComponent<AimLine>();
		bulletHoleMaker = GameObject.Find("BulletHoleMaker").GetComponent<BulletHoleMaker>();
		projectile = GameObject.Find("Projectile").GetComponent<TrailRenderer>();
		cartridge = GameObject.Find("Cartridge").GetComponent<Cartridge>();
		bullet = GameObject.Find("Bullet").GetComponent<Bullet>();
		rollableDistText = GameObject.Find("RollableDistanceText").GetComponent<RollableDistanceText>();
		aimSkin = GameObject.Find("AimSkin").GetComponent<AimSkin>();
	}
}
