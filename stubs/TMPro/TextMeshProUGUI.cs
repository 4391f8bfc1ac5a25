// Stands in for TextMesh Pro's TextMeshProUGUI.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
