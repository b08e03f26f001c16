// Stand-ins for Unity's image assets: blank placeholders (there is no rendering here).
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }
}
