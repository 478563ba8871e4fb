// A stand-in for the Unity engine: UnityEngine.U2D.SpriteAtlas, holding its sprites by name. The art
// is not part of the code: an atlas in Resources is a text file of sprite names (.spriteatlas),
// each a blank placeholder sprite.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly List<Sprite> sprites = new List<Sprite>();
        internal SpriteAtlas(IEnumerable<string> names)
        {
            foreach (string n in names)
            {
                Texture2D blank = new Texture2D(1, 1) { name = n };
                sprites.Add(Sprite.Create(blank, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)));
            }
        }
        public int spriteCount { get { return sprites.Count; } }
        public Sprite GetSprite(string name) { return sprites.FirstOrDefault(s => s.name == name || s.name == name + "(Clone)"); }
    }
}
