// A plain stand-in for the Unity engine's UI: the components that the game's scripts and the start
// use, holding their state; the start draws and clicks them.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Text : UIBehaviour
    {
        public string text = "";
    }

    public class Button : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn;
    }

    public class InputField : UIBehaviour
    {
        public string text = "";

        /// <summary>Gives the field the keyboard focus; the start types into it anyway.</summary>
        public void ActivateInputField()
        {
        }
    }
}
