/*
 * Drives one wheel button. Setup copies the asset's sprite. Refresh shows the lock icon when the
 * wheel has a price that bodyTemp's wheel flags lack, and shows the selection icon when the saved
 * current body uses this wheel. A click shows the price panel when locked, previews the wheel on
 * bodyTemp, saves only unlocked choices, and points MnGarage's buy action here.
 */
using UnityEngine;
using UnityEngine.UI;
using xLib.Extension;

namespace xLib.xProject
{
    public class ButtonWheel : MonoBehaviour
    {
        public int index;
        public Image image;
        public GameObject iconLock;
        public GameObject iconSelection;
        [System.NonSerialized]
        public AssetWheel asset;

        bool isLocked;
        bool isSelected;

        public void Setup()
        {
            this.image.sprite = this.asset.sprite;
        }
        public void Refresh()
        {
            SetLocked();
            SetSelected();
        }
        void SetLocked()
        {
            isLocked = IsLocked();
            iconLock.SetActive(isLocked);
        }
        bool IsLocked()
        {
            if (this.asset.price == 0)
                return false;

            // Ownership comes from bodyTemp's wheel flags at the asset id, so it follows the body
            // currently loaded in the garage.
            if (xArray.Get(ref Singleton<MnGarage>.ins.bodyTemp.wheel, asset.id))
                return false;

            return true;
        }
        void SetSelected()
        {
            isSelected = IsSelected();
            iconSelection.SetActive(isSelected);
        }
        bool IsSelected()
        {
            // Because this compares against the saved body, a previewed but locked wheel shows no
            // selection mark.
            if (Singleton<MnSave>.ins.asset.BodyCurrent.curWheel == asset.id)
                return true;

            return false;
        }
        void ShowUI()
        {
            Singleton<MnGarage>.ins.refObjPrice.SetActive(isLocked);
            Singleton<MnGarage>.ins.textPrice.text = this.asset.price.ToString() + "$";
        }
        void ShowCache()
        {
            Singleton<MnGarage>.ins.bodyTemp.curWheel = this.asset.id;
            Singleton<MnGarage>.ins.ShowCache();
        }
        void SaveCache()
        {
            // Locked wheels stay preview-only, so the saved current wheel keeps its previous
            // value.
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

            // If AddCash reports false, the method returns and the wheel remains locked.
            if (!Singleton<MnPlayer>.ins.AddCash(-asset.price))
                return;

            Singleton<MnGarage>.ins.bodyTemp.curWheel = this.asset.id;
            xArray.Set(ref Singleton<MnGarage>.ins.bodyTemp.wheel, asset.id, true);
            // Saving refreshes the grids and sets isLocked to false before OnClick runs again, so
            // the price panel is hidden.
            Singleton<MnGarage>.ins.SaveCache();
            OnClick();
        }
    }
}
