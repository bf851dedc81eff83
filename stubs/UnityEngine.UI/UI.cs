// Stand-in for Unity's UI components (the engine is not here): only what the scripts reference.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

// The store SDK is a billing service and is not rebuilt. A namespace with no type does not reach
// another assembly, so this one internal type is what lets `using UnityEngine.Purchasing;` stand.
namespace UnityEngine.Purchasing
{
    internal class StoreSdkNotPresent
    {
    }
}
