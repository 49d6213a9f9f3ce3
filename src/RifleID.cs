/// <summary>
/// Rifle ids start at 1; RifleController uses id - 1 as the injector slot.
/// </summary>
public enum RifleID
{
    standard1 = 1,
    cat = 2,
    vintage1 = 3,
    vintage2 = 4,
    finger = 5,
    vintage3 = 6,
    mic = 7,
    money = 8,
    bow = 9,
    water = 10,
    modern1 = 11,
    modern2 = 12
}
