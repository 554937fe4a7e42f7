/*
 * On Start, fetches the part database by key and instantiates the prefab for each entry. It gives
 * every ButtonWheel its index and asset, runs its Setup, and then refreshes all buttons. Later
 * Refresh calls come from MnGarage.RefreshGrids.
 */
using UnityEngine;
using xLib.Asset;
using xLib.Extension;

namespace xLib.xProject
{
    /// <summary>
    /// Builds one ButtonWheel per wheel asset in the database named by key, under this transform.
    /// </summary>
    public class GridButtonWheel : MonoBehaviour
    {
        public string key;
        DBM0 db;
        public GameObject prefab;
        ButtonWheel[] button;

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
            button = new ButtonWheel[db.asset.Length];
            // The byte counter assumes the database holds at most 255 assets.
            for (byte i = 0; i < db.asset.Length; i++)
            {
                ButtonWheel temp = Instantiate(prefab).GetComponent<ButtonWheel>();
                temp.transform.SetParent(transform);
                temp.transform.Reset();

                button[i] = temp;

                temp.index = i;
                // The cast requires every entry in this database to be an AssetWheel.
                temp.asset = (AssetWheel)db.asset[i];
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
