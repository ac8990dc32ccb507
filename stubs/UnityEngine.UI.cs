// A plain stand-in for Unity's UI Image.
namespace UnityEngine.UI;

public class Image : Behaviour
{
    public Color color = new(1, 1, 1, 1);
}
