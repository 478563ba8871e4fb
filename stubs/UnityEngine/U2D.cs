// A stand-in for the Unity engine: UnityEngine.U2D.SpriteAtlas, holding its sprites by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly List<Sprite> sprites = new List<Sprite>();
        public int spriteCount { get { return sprites.Count; } }
        public Sprite GetSprite(string name) { return sprites.FirstOrDefault(s => s.name == name || s.name == name + "(Clone)"); }
    }
}
