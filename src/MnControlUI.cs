/*
 * Runs the driving HUD. Setup shows the demo and timer panels for mission mode 1, posts the
 * seatbelt text, subscribes to camera snaps and broadcasts the control scheme from settings. While
 * enabled, Update counts the mission time down and fails the mission when it runs out. Impacts add
 * a penalty and fail the mission, except for mission id 0 in mode 1.
 */
using UnityEngine;
using UnityEngine.UI;
using xLib.xInput;

namespace xLib.xProject
{
    public class MnControlUI : Singleton<MnControlUI>
    {
        public GameObject refTimer;
        public Text textTimer;

        public GameObject refInfo;
        public Text textInfo;

        public GameObject refSensor;

        public GameObject refDemoStart;

        public GameObject[] consoleInner;
        public GameObject[] consoleOuter;

        public GameObject refCameraInner;

        bool isRegistered;

        protected override void Awake()
        {
            base.Awake();
            // Disabled so Update cannot run the timer before Setup has prepared the mission state.
            this.enabled = false;
        }
        void OnDestroy()
        {
            Register(false);
        }
        void Update()
        {
            Timer();
        }
        public void SetTextInfo(string value)
        {
            // An empty string hides the info panel, which is how ButtonSeatbelt clears it.
            refInfo.SetActive(value != string.Empty);
            textInfo.text = value;
        }
        public void SetSensor(bool value)
        {
            refSensor.SetActive(value);
        }
        public void OnImpact()
        {
            if (MnMission.mode == 1 && MnMission.asset.id == 0)
                return;

            Debug.Log("Crashed!!");

            Singleton<MnMission>.ins.penalty++;
            Singleton<MnResultUI>.ins.SetFail();
        }
        public void SetConsole(int value)
        {
            // Assumes consoleOuter is at least as long as consoleInner, and value must index both
            // arrays.
            for (int i = 0; i < consoleInner.Length; i++)
            {
                consoleInner[i].SetActive(false);
                consoleOuter[i].SetActive(false);
            }

            consoleInner[value].SetActive(true);
            consoleOuter[value].SetActive(true);
        }

        public void Setup()
        {
            Debug.Log("Setup MnControlUI");

            refDemoStart.SetActive(MnMission.mode == 1 && MnMission.asset.id == 0);

            refTimer.SetActive(MnMission.mode == 1 && MnMission.asset.time > 0);
            SetTextInfo(MnLocalize.Get("YouDidntFastenSeatbelt"));

            Register(true);
            this.enabled = true;

            Singleton<MnInputGyro>.ins.enabled = Singleton<MnSave>.ins.settings.Control == 0;

            // Schemes 0 to 3 broadcast Gyro, SteeringWheel, Button and Hardware, and any other
            // value falls back to SteeringWheel.
            if (Singleton<MnSave>.ins.settings.Control == 0)
            { Messenger.Broadcast("Gyro"); }
            else
            if (Singleton<MnSave>.ins.settings.Control == 1)
            { Messenger.Broadcast("SteeringWheel"); }
            else
            if (Singleton<MnSave>.ins.settings.Control == 2)
            { Messenger.Broadcast("Button"); }
            else
            if (Singleton<MnSave>.ins.settings.Control == 3)
            { Messenger.Broadcast("Hardware"); }
            else
            { Messenger.Broadcast("SteeringWheel"); }
        }
        void Timer()
        {
            if (MnTime.isPaused)
                return;

            // Only mission mode 1 with a non-zero time limit has a countdown.
            if (MnMission.mode != 1)
                return;

            if (MnMission.asset.time == 0)
                return;

            if (Singleton<MnMission>.ins.time > 0)
            { Singleton<MnMission>.ins.time -= MnTime.deltaTime; }
            else
            {
                Debug.Log("Time End!!");
                // Disabling stops further Update calls, so SetFail runs once when the time reaches
                // zero.
                this.enabled = false;
                Singleton<MnMission>.ins.time = 0;
                Singleton<MnResultUI>.ins.SetFail();
            }

            // F0 rounds, so 29.6 seconds left displays as 30.
            textTimer.text = Singleton<MnMission>.ins.time.ToString("F0");
        }
        void OnCameraSnap(byte value)
        {
            // Shows the inner-camera object only when the snapped index equals the value stored
            // under Inner in keyCamera.
            refCameraInner.SetActive(value == Singleton<MnCamera>.ins.keyCamera.dictionary["Inner"]);
        }
        void Register(bool value)
        {
            if (this.isRegistered == value)
                return;

            this.isRegistered = value;

            if (value)
            {
                Singleton<MnCamera>.ins.onSnap += OnCameraSnap;
                // Called immediately so the indicator matches the current camera without waiting
                // for the next snap.
                OnCameraSnap(Singleton<MnCamera>.ins.indexCurrent);
            }
            else
            {
                Singleton<MnCamera>.ins.onSnap -= OnCameraSnap;
            }
        }
    }
}
