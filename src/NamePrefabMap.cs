/*
 * Pairs a prefab with a lookup key that Initialize copies from the prefab's name.
 */
using System;
using UnityEngine;

[Serializable]
public struct NamePrefabMap
{
    private string nameId;
    public GameObject prefab;

    public string NameId => nameId;

    public void Initialize()
    {
        nameId = prefab.name;
    }
}
