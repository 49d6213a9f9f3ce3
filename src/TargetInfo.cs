/*
 * Per-target settings that are serialized for the Inspector and exposed read-only: name, sprite,
 * mDistance, timeDistance, bullet hole sprite, and the start position used by resets.
 */
using UnityEngine;

[System.Serializable]
public struct TargetInfo {
    [SerializeField] string name;
    [SerializeField, PreviewSprite] Sprite sprite;
    [SerializeField] int mDistance;
    [SerializeField] float timeDistance;
    [SerializeField, PreviewSprite] Sprite bulletHole;
    [SerializeField] Vector3 position;

    public string Name {
	get { return name; }
    }

    public Sprite Sprite {
	get { return sprite; }
    }

    public int MDistance {
	get { return mDistance; }
    }

    public float TimeDistance {
	get { return timeDistance; }
    }

    public Sprite BulletHole {
	get { return bulletHole; }
    }

    public bool IsDefaultBulletHole() {
	// The name match ignores case, so "IMG_HOLE" also counts. bulletHole must be assigned, since
	// its name is read.
	if (bulletHole.name.Equals("img_hole", System.StringComparison.OrdinalIgnoreCase)) {
	    return true;
	}

	return false;
    }

    public Vector3 Position {
	get { return position; }
    }
}
