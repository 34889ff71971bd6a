// Stand-in for Unity's UI text, which can't be had here.
namespace UnityEngine.UI;

public class Text : Behaviour {
	public string text { get; set; }
}
