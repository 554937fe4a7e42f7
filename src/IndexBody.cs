/*
 * Steps through body assets in the garage. IndexAdd takes the asset that db.GetByOrder returns for
 * an offset, rebuilds MnGarage's bodyTemp for it, and works out the lock. It then runs the same
 * show, preview and save flow as a click. A body counts as unlocked when it has no price, when the
 * AllVehicles product has a receipt, or when the save marks it owned.
 */
using UnityEngine;
using xLib.Save;
using xLib.Asset;
using xLib.Extension;

namespace xLib.xProject
{
    public class IndexBody : MonoBehaviour
    {
        public string key;
        DBM0 db;
        AssetBody asset;
        bool isLocked;

        public void Start()
        {
            db = Singleton<MnAsset>.ins.dbPart.GetDB(key);
            // The returned asset is discarded; Refresh then asks db for offset 0.
            db.GetByID(Singleton<MnSave>.ins.player.LastBody);
            Refresh();
        }
        public void IndexAdd(int value)
        {
            asset = (AssetBody)db.GetByOrder(value);
            Singleton<MnGarage>.ins.CreateCache(asset.id);
            SetLocked();
            OnClick();
        }
        public void Refresh()
        {
            // Offset 0 rebuilds the cache and lock state for the body that db.GetByOrder currently
            // yields.
            IndexAdd(0);
        }
        void SetLocked()
        {
            isLocked = IsLocked();
            // refUnlockBody is shown for unlocked bodies, the opposite of the price panel.
            Singleton<MnGarage>.ins.refUnlockBody.SetActive(!isLocked);
        }
        bool IsLocked()
        {
            if (asset.price == 0)
                return false;

            // The && evaluates GetProduct only once MnProduct reports isInit.
            if (Singleton<MnProduct>.ins.isInit && Singleton<MnProduct>.ins.GetProduct("AllVehicles").hasReceipt)
                return false;

            if (xArray.Get(ref Singleton<MnSave>.ins.asset.body, asset.id).owned)
                return false;

            return true;
        }
        void ShowUI()
        {
            Singleton<MnGarage>.ins.refObjPrice.SetActive(isLocked);
            Singleton<MnGarage>.ins.textPrice.text = this.asset.price.ToString() + "$";
        }
        void ShowCache()
        {
            Singleton<MnGarage>.ins.ShowCache();
        }
        void SaveCache()
        {
            if (isLocked)
                return;

            Singleton<MnGarage>.ins.SaveCache();
        }
        public void OnClick()
        {
            ShowUI();
            ShowCache();
            SaveCache();
            Singleton<MnGarage>.ins.onButtonBuy = OnButtonBuy;
        }
        void OnButtonBuy()
        {
            if (!isLocked)
                return;

            // A false result from AddCash ends the purchase with nothing changed.
            if (!Singleton<MnPlayer>.ins.AddCash(-asset.price))
                return;
            
            // The purchased body becomes the last body and its temporary copy is flagged owned
            // before saving. Refresh then rebuilds bodyTemp and the lock state for offset 0.
            Singleton<MnSave>.ins.player.LastBody = asset.id;
            Singleton<MnGarage>.ins.bodyTemp.owned = true;
            Singleton<MnGarage>.ins.SaveCache();
            Refresh();
        }
    }
}
