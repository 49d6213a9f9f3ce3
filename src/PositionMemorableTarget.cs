/*
 * On hit, saves the scope's current aim point to PlayerPrefs as a serialized string under
 * prefMemoryKey. Subclasses read a saved point back with Remember, which accepts any key.
 */
using UnityEngine;
using Zenject;
using Tan.Util;

public class PositionMemorableTarget : TargetBehaviour {
    public string prefMemoryKey;
    [Inject] protected Scope scope;

    protected override void OnPlayHit() {
	LeaveMemory(new SerializableVector3(scope.GetAim()));
    }
	
    void LeaveMemory(SerializableVector3 pos) {
	PlayerPrefs.SetString(prefMemoryKey, Util.SerializeObjToString(pos));
    }

    protected Vector3 Remember(string key) {
	return Util
	    .DeserializeStringSerializedToObj<SerializableVector3>(PlayerPrefs.GetString(key))
	    .ToVector3();
    }
}
