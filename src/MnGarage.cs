/*
 * Keeps the garage's working copy of a body in bodyTemp. CreateCache clones the saved body for an
 * id, and ShowCache replaces the preview under buildPivot with one built from bodyTemp's builder
 * data and updates the powers panel. SaveCache stores a clone as the saved current body.
 * CreateCache and SaveCache both refresh the wheel and colour grids, and the buy button calls
 * whichever handler the last clicked item assigned to onButtonBuy.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using xLib.Save;
using xLib.Builder;
using xLib.Asset;
using xLib.Extension;

namespace xLib.xProject
{
    public class MnGarage : Singleton<MnGarage>
    {
        public Text textPrice;
        public GameObject refObjPrice;
        public GameObject refUnlockBody;

        public PowersPanel powersPanel;

        public GridButtonWheel gridButtonWheel;
        public GridButtonColor gridButtonColor;

        AssetBody assetBody;
        /// <summary>
        /// Starts as a no-op, so the buy button does nothing before any item assigns a handler.
        /// </summary>
        public Action onButtonBuy = () => { };
        public GameObject builderPrefab;
        public BuilderData builderData;
        public Transform buildPivot;
        RCC_CarControllerV3 controller;

        public SvAssetBody bodyTemp;

        public void OnButtonBuy()
        {
            onButtonBuy();
        }
        public void OnButtonSelect()
        {
            // A mission tier above the body's tier opens a warning naming the required tier; an
            // equal or lower tier loads level 4.
            if (MnMission.asset.tier > assetBody.tier)
            {
                Singleton<MnPopup>.ins.textHeaderWindow.text = MnLocalize.Get("Warning");
                Singleton<MnPopup>.ins.textInfoWindow.text = MnLocalize.Get("ThisMissionRequires0Vehicle").Replace("{[0]}", Singleton<MnAtlas>.ins.GetString("Tier"+MnMission.asset.tier));
                Singleton<MnPopup>.ins.ShowWindow();
            }
            else
            {
                Singleton<MnLoader>.ins.LoadLevel(4, true);
            }
        }
        public void RefreshGrids()
        {
            gridButtonWheel.Refresh();
            gridButtonColor.Refresh();
        }
        public void ShowCache()
        {
            // The previous preview is destroyed first, so each ShowCache leaves exactly one built
            // preview under buildPivot.
            Destroy(builderData.gameObject);

            var tempGo = Instantiate(builderPrefab, buildPivot);
            tempGo.transform.Reset();

            this.builderData = tempGo.GetComponent<BuilderData>();
            this.builderData.keyPart.dictionary = this.bodyTemp.GetBuilderData();
            this.builderData.TryBuildBase();

            this.assetBody = (AssetBody)Singleton<MnAsset>.ins.dbPart.GetDB("Body").GetByID(bodyTemp.id);
            this.powersPanel.Set(this.assetBody);
        }
        public void SaveCache()
        {
            Debug.Log("SaveCache");

            Singleton<MnSave>.ins.asset.BodyCurrent = this.bodyTemp.Cloned();
            RefreshGrids();
        }
        public void ResetCache()
        {
            CreateCache(Singleton<MnSave>.ins.player.LastBody);
            ShowCache();
        }
        public void CreateCache(int idBody)
        {
            Debug.Log("CreateCache: "+idBody);
            this.bodyTemp = xArray.Get(Singleton<MnSave>.ins.asset.body, idBody).Cloned();
            // The id is set on the clone so bodyTemp carries the requested body id; the byte cast
            // needs ids from 0 to 255.
            this.bodyTemp.id = (byte)idBody;
            RefreshGrids();
        }
    }
}
