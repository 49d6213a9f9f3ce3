/*
 * Asset listing all stages, with lookup by ID that caches the last returned stage so repeated
 * requests skip the scan.
 */
using UnityEngine;

public class StageDesign : ScriptableObject
{
    [SerializeField]
    private Stage[] stages;

    private Stage stageCache;

    public int Count
    {
        get { return stages.Length; }
    }

    public Stage Get(int stageID)
    {
        // Expects IDs 1 to Count, each present in the array; a larger ID returns null.
        if(stageID <= stages.Length)
        {
            if(stageCache != null && stageCache.id == stageID)
            {
                return stageCache;
            }

            stageCache = stages[IndexOf(stageID)];
            return stageCache;
        }

        return null;
    }

    private int IndexOf(int stageID)
    {
        for(int i = 0; i < stages.Length; i++)
        {
            if(stages[i].id == stageID)
            {
                return i;
            }
        }

        return -1;
    }
}
