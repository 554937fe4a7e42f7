/*
 * Fills the vehicle stats panel from a body asset: the name, the localized tier class, and three
 * sliders scaled from the RCC controller on the asset's object, with labels for speed, torque and
 * steer angle. The licence image and text reuse the tier.
 */
using UnityEngine;
using xLib.Asset;
using UnityEngine.UI;

namespace xLib.xProject
{
    public class PowersPanel : MonoBehaviour
    {
        public Text[] infos;
        public Slider[] sliders;
        public Text[] labels;

        public Image imageLicence;
        public Text textInfoLicence;

        public void Set(AssetBody assetBody)
        {
            infos[0].text = assetBody.assetName;
            infos[1].text = "T:" + assetBody.tier;
            string tierClass = Singleton<MnAtlas>.ins.GetString("Tier"+assetBody.tier);
            infos[1].text = MnLocalize.Get("0Class").Replace("{[0]}",tierClass);


            var rcc = assetBody.GetComponent<RCC_CarControllerV3>();

            // Dividing by 250, 3000 and 45 turns the values into slider fractions; for example,
            // maxspeed 125 gives 0.5.
            sliders[0].value = rcc.maxspeed / 250;
            sliders[1].value = rcc.engineTorque / 3000;
            sliders[2].value = rcc.steerAngle / 45;

            // The label shows twice maxspeed, so 125 reads as 250 Km/h.
            labels[0].text = (rcc.maxspeed*2).ToString("F0")+ " Km/h";
            labels[1].text = rcc.engineTorque.ToString("F1");
            labels[2].text = rcc.steerAngle.ToString("F1");

            imageLicence.sprite = Singleton<MnAtlas>.ins.GetSprite("Tier"+assetBody.tier);
            // By this point infos[1] holds the localized class text, which is inserted into the
            // licence message.
            textInfoLicence.text = MnLocalize.Get("YouCanGet0Missions").Replace("{[0]}", infos[1].text);
        }
    }
}
