/*
 * A serializable pairing of a remote config key with a bool value.
 */
using System;

namespace Tan.Third
{
    [Serializable]
    public class BoolRemoteConfig
    {
        public string key;
        public bool value;
    }
}
