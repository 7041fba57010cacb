// Stand-ins for UnityEngine.UI's Button, Dropdown, Toggle, InputField, RawImage and LayoutGroup:
// they keep their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's Button has an onClick event; this one has none, so no listener can be added or
    /// invoked.
    /// </summary>
    public class Button : MonoBehaviour
    {
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;

            public override string ToString()
            {
                return text;
            }
        }

        public List<OptionData> options = new List<OptionData>();

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<string> options)
        {
            foreach (var text in options)
                this.options.Add(new OptionData { text = text });
        }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture2D texture;
    }

    public class LayoutGroup : MonoBehaviour
    {
    }
}
