/*
 * Drives one colour button. Setup copies the asset's sprite and tint. Refresh shows the lock icon
 * when the colour has a price that bodyTemp's colour flags have not unlocked, and shows the
 * selection icon when the saved current body uses it. A click shows the price panel, previews the
 * colour on MnGarage's bodyTemp, saves it only when unlocked, and makes this button the target of
 * the garage's buy action.
 */
using UnityEngine;
using UnityEngine.UI;
using xLib.Extension;

namespace xLib.xProject
{
    public class ButtonColor : MonoBehaviour
    {
        public int index;
        public Image image;
        public GameObject iconLock;
        public GameObject iconSelection;
        [System.NonSerialized]
        public AssetColor asset;

        bool isLocked;
        bool isSelected;

        public void Setup()
        {
            this.image.sprite = this.asset.sprite;
            this.image.color = this.asset.spriteTint;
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

            // Ownership is read from bodyTemp's colour flags indexed by the asset id, not from the
            // saved current body.
            if (xArray.Get(ref Singleton<MnGarage>.ins.bodyTemp.color, asset.id))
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
            // Selection is judged against the saved current body, so a locked colour that is only
            // being previewed is not marked selected.
            if (Singleton<MnSave>.ins.asset.BodyCurrent.curColor == asset.id)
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
            Singleton<MnGarage>.ins.bodyTemp.curColor = this.asset.id;
            Singleton<MnGarage>.ins.ShowCache();
        }
        void SaveCache()
        {
            // A locked colour is previewed but does not become the saved current colour until it
            // is bought.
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

            // A false result from AddCash stops the purchase before anything is marked owned.
            if (!Singleton<MnPlayer>.ins.AddCash(-asset.price))
                return;

            Singleton<MnGarage>.ins.bodyTemp.curColor = this.asset.id;
            xArray.Set(ref Singleton<MnGarage>.ins.bodyTemp.color, asset.id, true);
            // SaveCache refreshes the grids, which re-evaluates isLocked to false, so the OnClick
            // below hides the price panel and saves again.
            Singleton<MnGarage>.ins.SaveCache();
            OnClick();
        }
    }
}
