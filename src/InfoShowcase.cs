/*
 * Fills one showcase entry from the dictionary at index in MnShowcase.list: the name text, the
 * OpenURL target, and one sprite load per WwwLoadSprite from keys image0, image1 and so on. An
 * index past the end of the list leaves the entry untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using xLib.Cached;
using xLib.Tool;

namespace xLib.xProject
{
    public class InfoShowcase : MonoBehaviour
    {
        public byte index;
        Dictionary<string, object> dictionary;

        public Text textName;
        public OpenURL openURL;
        public WwwLoadSprite[] loadSprite;

        public void Setup()
        {
            if (index >= MnShowcase.list.Count)
                return;

            dictionary = MnShowcase.list[index];

            textName.text = dictionary["textName"].ToString();
            openURL.url = dictionary["url"].ToString();
            for(int i = 0; i < loadSprite.Length; i++)
            {
                loadSprite[i].Load(dictionary["image" + i].ToString());
            }
        }
    }
}
