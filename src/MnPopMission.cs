/*
 * Shows a mission's localized header and description, looked up by keys built from its asset name,
 * and uses its sprite as both picture and background. ButtonStart broadcasts false on
 * refPopMission and loads level 3.
 */
using UnityEngine;
using UnityEngine.UI;
using xLib.Save;
using xLib.xEvent;
using xLib.Tool;

namespace xLib.xProject
{
    public class MnPopMission : Singleton<MnPopMission>
    {
        AssetMission asset;

        public Text headerMission;
        public Text infoMission;
        public Image imageMission;
        public Image bgMission;

        public void SetMission(AssetMission assetTemp)
        {
            asset = assetTemp;
            headerMission.text = MnLocalize.Get("MisHeader-"+asset.assetName);
            infoMission.text = MnLocalize.Get("MisInfo-"+asset.assetName);
            imageMission.sprite = asset.sprite;
            bgMission.sprite = asset.sprite;
        }
        public void ButtonStart()
        {
            Messenger<bool>.Broadcast("refPopMission", false);
            Singleton<MnLoader>.ins.LoadLevel(3, true);
        }
    }
}
