// Stand-in for TextMesh Pro's UI text (TMPro.TextMeshProUGUI): a component that holds its text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
