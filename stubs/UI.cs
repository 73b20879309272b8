// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the components the scenes hold, with
// no drawing and no input of their own; the host reads and presses them.
namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }

    public class Button : Behaviour { public bool interactable = true; }

    public class Text : Behaviour { public string text; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class StandaloneInputModule : Behaviour { }
}
