// Stand-in for TextMesh Pro (TMPro): the text label, a Graphic holding the plain string.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
		public string text { get; set; } = "";
	}
}
