/*
 * Sets up a drive. The mission mode, index and asset are statics, so they outlive the level load
 * that ButtonMission triggers. Awake spawns the saved current body, hands it to MnAvatar and sets
 * up MnCamera. Start copies the mission time limit whenever mode is not 0 and sets up the HUD.
 * Each physics step adds to the travelled distance and tracks peak speed.
 */
using UnityEngine;
using xLib.Builder;
using xLib.Extension;

namespace xLib.xProject
{
    public class MnMission : Singleton<MnMission>
    {
        public static int mode;
        public static int indexCurrent;
        public static AssetMission asset;

        public Transform pointSpawn;
        public GameObject builderPrefab;
        [HideInInspector]
        public float time = 0;
        [HideInInspector]
        public int penalty = 0;

        protected override void Awake()
        {
            base.Awake();
            // Builds the saved current body at the spawn point, as the garage builds its preview.
            var tempGo = Instantiate(builderPrefab, pointSpawn);
            tempGo.transform.Reset();
            var builder = tempGo.GetComponent<BuilderData>();
            builder.keyPart.dictionary = Singleton<MnSave>.ins.asset.BodyCurrent.GetBuilderData();
            builder.TryBuildBase();
            // SetAvatar must run before MnCamera and the HUD are set up, since FixedUpdate here
            // and in MnAvatar reads the controller it assigns.
            Singleton<MnAvatar>.ins.SetAvatar(tempGo);
            Singleton<MnCamera>.ins.Setup();
        }
        void Start()
        {
            Setup();
        }
        public float speedMax = 0;
        public float distance = 0;
        void FixedUpdate()
        {
            Distance();
            MaxSpeed();
        }
        void OnDestroy()
        {
        }
        void Setup()
        {
            Debug.Log("MnMission Setup");

            if (mode != 0)
            {
                time = asset.time;
            }
            Singleton<MnControlUI>.ins.Setup();
        }
        void MaxSpeed()
        {
            if (Singleton<MnAvatar>.ins.controller.speed > speedMax)
            {
                speedMax = Singleton<MnAvatar>.ins.controller.speed;
            }
        }
        void Distance()
        {
            // Distance grows by speed times delta time times 0.01, so a speed of 100 held for 1
            // second adds 1.
            distance += MnTime.deltaTime * Singleton<MnAvatar>.ins.controller.speed * 0.01f;
        }
    }
}
