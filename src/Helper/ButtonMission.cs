/*
 * Fills a mission card from the Mission database entry at index. Awake resolves the asset once,
 * and each enable writes its name, price, time limit, image and tier sprite. Selecting the card
 * stores mode 1, the index and the asset in MnMission's statics, then loads level 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace xLib.xProject.Helper
{
    public class ButtonMission : MonoBehaviour
    {
        public int index;
        AssetMission asset;
        public Text textHeader;
        public Text textCash;
        public Text textTime;
        public Image imageMission;
        public Image imageTier;

        void Awake()
        {
            asset = Singleton<MnAsset>.ins.dbAsset.GetDB("Mission").GetByIndex(index) as AssetMission;
        }

        void OnEnable()
        {
            Init();
        }

        void Init()
        {
            this.textHeader.text = asset.assetName;
            this.textCash.text = asset.price.ToString();
            var time = TimeSpan.FromSeconds(asset.time);
            // The time shows whole minutes and leftover seconds, so 125 seconds reads 02:05 and
            // 3600 reads 60:00.
            this.textTime.text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt((float)time.TotalMinutes), time.Seconds);
            this.imageMission.sprite = asset.sprite;
            this.imageTier.sprite = Singleton<MnAtlas>.ins.GetSprite("Tier" + asset.tier);
        }
        public void ButtonSelect()
        {
            MnMission.mode = 1;
            MnMission.indexCurrent = index; 
            MnMission.asset = asset;
            Singleton<MnLoader>.ins.LoadLevel(3, true);
        }
    }
}
