/*
 * A serializable pairing of a remote config key with an int value.
 */
using System;

namespace Tan.Third
{
    [Serializable]
    public class IntRemoteConfig
    {
        public string key;
        public int value;
    }
}
