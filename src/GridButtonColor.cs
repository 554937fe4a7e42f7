/*
 * On Start, looks up the database through MnAsset's part databases and instantiates the prefab
 * once per entry. It gives each ButtonColor its index and asset, then refreshes lock and selection
 * states. MnGarage calls Refresh again whenever its cache changes.
 */
using UnityEngine;
using xLib.Asset;
using xLib.Extension;

namespace xLib.xProject
{
    /// <summary>
    /// Builds one ButtonColor per colour asset in the database named by key, under this transform.
    /// </summary>
    public class GridButtonColor : MonoBehaviour
    {
        public string key;
        DBM0 db;
        public GameObject prefab;
        ButtonColor[] button;

        void Start()
        {
            GetDB();
            CreateButtons();
            Refresh();
        }
        void GetDB()
        {
            db = Singleton<MnAsset>.ins.dbPart.GetDB(key);
        }
        void CreateButtons()
        {
            button = new ButtonColor[db.asset.Length];
            // The byte counter assumes the database holds at most 255 assets.
            for (byte i = 0; i < db.asset.Length; i++)
            {
                ButtonColor temp = Instantiate(prefab).GetComponent<ButtonColor>();
                temp.transform.SetParent(transform);
                temp.transform.Reset();

                button[i] = temp;

                temp.index = i;
                // The cast requires every entry in this database to be an AssetColor.
                temp.asset = (AssetColor)db.asset[i];
                temp.Setup();
            }
        }
        public void Refresh()
        {
            // Returns quietly when called before Start has built the buttons.
            if (button == null)
                return;

            for (int i = 0; i < button.Length; i++)
                button[i].Refresh();
        }
    }
}
