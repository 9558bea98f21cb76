// Stand-in for Unity's UI module: the members src/ calls.
namespace UnityEngine.UI;

public class Image : Component { public Sprite sprite; }

public class Toggle : Component { public bool isOn; }
