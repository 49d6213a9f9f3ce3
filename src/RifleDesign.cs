/*
 * Asset listing all rifles, with lookup by RifleID that caches the last result so repeated
 * requests for one rifle skip the scan.
 */
using UnityEngine;

public class RifleDesign : ScriptableObject
{
    [SerializeField]
    private Rifle[] rifles;

    private Rifle rifleCache;

    public int Count
    {
        get { return rifles.Length; }
    }

    public Rifle Get(RifleID rifleID)
    {
        // Compares the ID's number with the count, so Get expects IDs numbered 1 to Count, each
        // present in the array; larger IDs give null.
        if((int)rifleID <= rifles.Length)
        {
            if(rifleCache != null && rifleCache.id == rifleID)
            {
                return rifleCache;
            }

            rifleCache = rifles[IndexOf(rifleID)];
            return rifleCache;
        }

        return null;
    }

    private int IndexOf(RifleID rifleID)
    {
        for(int i = 0; i < rifles.Length; i++)
        {
            if(rifles[i].id == rifleID)
            {
                return i;
            }
        }

        return -1;
    }
}
