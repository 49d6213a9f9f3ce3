/*
 * Inherits all RifleInjector behaviour unchanged, as its own distinct injector type.
 */
using UnityEngine;
using Zenject;

public class DefaultRifleInjector : RifleInjector
{

}
