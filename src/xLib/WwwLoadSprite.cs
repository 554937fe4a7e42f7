/*
 * Sets an Image's sprite from a URL's texture. Sprites are cached in a static map by URL, so every
 * loader asking for the same URL gets the same sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace xLib.Tool
{
    public class WwwLoadSprite : MonoBehaviour
    {
        static Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();
        public Image image;

        public void Load(string url)
        {
            if (!cache.TryGetValue(url, out Sprite sprite))
                cache[url] = sprite = Sprite.Create(new WWW(url).texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
        }
    }
}
