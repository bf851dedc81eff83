using UnityEngine;
using System.Collections;

namespace Ellavex
{
    /// <summary>
    /// One component's settings as a network settings sync sees them: Encode gives them as a table,
    /// Decode applies such a table, HasUpdated tells whether they changed since either.
    /// </summary>
    public abstract class NetworkSettingsNode : MonoBehaviour
    {
        public abstract Hashtable Encode();

        public abstract void Decode(Hashtable data);

        public abstract bool HasUpdated();

        public abstract string EncoderType { get; }
    }
}
