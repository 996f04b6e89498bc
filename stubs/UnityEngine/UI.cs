// Stand-in for the Unity engine: the UI and event system components the game's scripts use.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public void Select() => ((EventSystem)FindObjectOfType(typeof(EventSystem)))?.SetSelectedGameObject(gameObject);
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field here: Unity's Slider clamps the value and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
