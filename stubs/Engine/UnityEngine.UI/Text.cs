// Stand-in for UnityEngine.UI.Text: keeps its text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField]
        string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
