/*
 * Drives missions through the host's tap commands and checks the car, HUD, timer, crashes, turn
 * signals and cameras by reading the live singletons after a given number of frames. Each test
 * boots a fresh game through Game.Start, and StartTimed moves to the timed mission in the owned
 * tier 2 body. Under the stub clock each frame counts as 0.02 s, so 50 frames are one second; the
 * timer and blinker checks depend on this.
 */
using System;
using Xunit;
using xLib;
using xLib.xInput;
using xLib.xProject;
using xLib.xStatic;

namespace Tests
{
    public class DrivingTests : Game
    {
        static MnMission Mission => Singleton<MnMission>.ins;
        static MnControlUI Hud => Singleton<MnControlUI>.ins;
        static RCC_CarControllerV3 Car => Singleton<MnAvatar>.ins.controller;
        /// <summary>
        /// Reads the fail window's own flag, so it is true while the window is switched on,
        /// whatever its parents show.
        /// </summary>
        static bool Failed => Singleton<MnResultUI>.ins.windowFail.activeSelf;

        /// <summary>
        /// Drives the timed mission in the tier 2 body.
        /// </summary>
        void StartTimed()
        {
            // The body is owned and made current before the tap so that select passes the tier
            // check for mission 1 that GarageTests expects.
            Start();
            var sport = Save.asset.body[2];
            sport.owned = true;
            Save.asset.BodyCurrent = sport;
            Tap("mission 1", "select");
        }

        [Fact]
        public void TheSavedBodyIsBuiltAtTheSpawnAndDrivenByTheGear()
        {
            Start();
            Tap("mission 0", "select");
            // The controller's transform is expected two levels below the mission's spawn point,
            // that is, in a holder placed under the spawn.
            Assert.Same(Mission.pointSpawn, Car.transform.parent.parent);
            Assert.True(Car.GetComponent<RefBody>().isMine);
            // The stub adds (gas − brake) × engineTorque × 0.01 × 0.02 to speed each frame; for
            // example, full gas at the stub's default torque of 1500 gives 0.3 per frame, or 15
            // after 50 frames.
            Tap("gear 1", "gas 1", "frames 50");
            Assert.True(Car.speed > 5);
            // speedMax must lie between 5 and the current speed, so it follows the top speed
            // reached and no more.
            Assert.InRange(Mission.speedMax, 5, Car.speed);
            Assert.True(Mission.distance > 0);
            Tap("gear 0", "frames 5");
            Assert.Equal(0, Car.gasInput);
            Assert.Equal(0, Car.brakeInput);
            // Reverse drives speed down to the stub's floor of 0. speedMax staying above 5 shows
            // that the earlier peak is kept.
            Tap("gear -1", "frames 100");
            Assert.Equal(0, Car.speed);
            Assert.True(Mission.speedMax > 5);
        }

        [Fact]
        public void HudShowsTheTimerOnlyWhenTimedTheDemoBannerOnlyInTheDemoAndTheBodysConsole()
        {
            StartTimed();
            // Shows compares whole lines from Host.Shown, so the text after the colon must match
            // exactly.
            Assert.True(Shows("Level4/Hud/Info: Fasten your seatbelt!"));
            Assert.True(Hud.refTimer.activeSelf);
            Assert.False(Hud.refDemoStart.activeSelf);
            Assert.True(Shows("Level4/Hud/ConsoleInner1"));
            Assert.False(Shows("Level4/Hud/ConsoleInner0"));
            Tap("menu", "mission 0", "select");
            Assert.False(Hud.refTimer.activeSelf);
            Assert.True(Hud.refDemoStart.activeSelf);
        }

        /// <summary>
        /// The out-of-range value 9 is expected to fall back to the steering wheel.
        /// </summary>
        [Theory]
        [InlineData(0, "Gyro")]
        [InlineData(1, "SteeringWheel")]
        [InlineData(2, "Button")]
        [InlineData(3, "Hardware")]
        [InlineData(9, "SteeringWheel")]
        public void ControlModeIsBroadcastAndOnlyTheGyroModeSteersByTilt(int control, string mode)
        {
            Start();
            Save.settings.Control = control;
            string heard = null;
            var modes = new[] { "Gyro", "SteeringWheel", "Button", "Hardware" };
            // Each listener stores its own mode name, so heard ends as the last mode broadcast.
            var listeners = Array.ConvertAll(modes, name => (Action)(() => heard = name));
            for (int i = 0; i < modes.Length; i++)
                Messenger.AddListener(modes[i], listeners[i]);
            Tap("mission 0", "select", "tilt 0.5", "frames 3");
            // Listeners are removed before asserting, because Messenger is static and would
            // otherwise keep firing into later tests.
            for (int i = 0; i < modes.Length; i++)
                Messenger.RemoveListener(modes[i], listeners[i]);
            Assert.Equal(mode, heard);
            Assert.Equal(control == 0, Singleton<MnInputGyro>.ins.enabled);
            // Only the gyro passes the 0.5 tilt into Horizontal; Game.Start zeroed that key, so
            // the other modes leave it at 0.
            Assert.Equal(control == 0 ? 0.5f : 0, MnInput.KeyGetValue("Horizontal"));
        }

        [Fact]
        public void TimerCountsDownInWholeSecondsAndFailsOnceAtZero()
        {
            StartTimed();
            Tap("frames 50");
            // The 90 starting seconds minus 50 frames of 0.02 s leave 89, shown in whole seconds.
            Assert.Equal("89", Hud.textTimer.text);
            // With 0.01 s left, one 0.02 s frame already crosses zero; the display is expected to
            // stop at 0, not go negative.
            Mission.time = 0.01f;
            Tap("frames 2");
            Assert.True(Failed);
            Assert.Equal("0", Hud.textTimer.text);
            // Closing the window and running more frames checks that the failure fires once, not
            // on every frame at zero.
            Singleton<MnResultUI>.ins.windowFail.SetActive(false);
            Tap("frames 5");
            Assert.False(Failed);
        }

        [Fact]
        public void AnUntimedTimerDoesNothingAndAPausedOneStandsStill()
        {
            Start();
            Tap("mission 0", "select", "frames 20");
            Assert.Equal(0, Mission.time);
            Assert.False(Failed);
            // Boots again on the same save file, because the path belongs to this test instance.
            StartTimed();
            MnTime.isPaused = true;
            Tap("frames 20");
            // A timed mission starts at 90, and while paused it stays there.
            Assert.Equal(90, Mission.time);
        }

        [Fact]
        public void ACrashFailsTheMissionExceptInTheDemo()
        {
            Start();
            int impacts = 0;
            Action listener = () => impacts++;
            Messenger.AddListener("OnImpact", listener);
            // One crash should broadcast OnImpact once and, in the demo mission, cost no penalty.
            Tap("mission 0", "select", "crash");
            Assert.Equal(1, impacts);
            Assert.Equal(0, Mission.penalty);
            Assert.False(Failed);
            StartTimed();
            Tap("crash");
            Messenger.RemoveListener("OnImpact", listener);
            Assert.Equal(2, impacts);
            Assert.Equal(1, Mission.penalty);
            Assert.True(Failed);
        }

        [Fact]
        public void SeatbeltHidesItsPromptAndOnlyTheActiveSignalLampBlinks()
        {
            Start();
            Tap("mission 0", "select", "belt");
            Assert.False(Shows("Level4/FastenPrompt"));
            Assert.False(Hud.refInfo.activeSelf);
            Tap("left", "frames 10");
            Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Left, Car.indicatorsOn);
            Assert.True(Shows("Level4/SignalLeft/Lamp"));
            Tap("frames 20");
            Assert.False(Shows("Level4/SignalLeft/Lamp"));
            Tap("right", "frames 20");
            Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Right, Car.indicatorsOn);
            Assert.False(Shows("Level4/SignalLeft/Lamp"));
            Assert.True(Shows("Level4/SignalRight/Lamp"));
            Tap("right");
            Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Off, Car.indicatorsOn);
        }

        [Fact]
        public void CameraNextWrapsIsSavedAndComesBackInTheNextDrive()
        {
            Start();
            Tap("mission 0", "select");
            var camera = Singleton<MnCamera>.ins;
            // point[0] holds the chase view, expected 4 back and 2.5 up.
            var chase = camera.point[0].GetComponent<RccCamera>();
            Assert.Equal(4, chase.distance);
            Assert.Equal(2.5f, chase.height);
            // Two taps from view 0 reach view 2, the inner view with its mark.
            Tap("camera", "camera");
            Assert.Same(camera.point[2], camera.pivotCamera.parent);
            Assert.True(Shows("Level4/InnerMark"));
            Assert.False(Shows("Level4/OuterMark"));
            Assert.True(Hud.refCameraInner.activeSelf);
            // A third tap wraps back to view 0, and the choice is saved at once.
            Tap("camera");
            Assert.Equal(0, Save.settings.Camera);
            Assert.False(Hud.refCameraInner.activeSelf);
            // View 1 is chosen before leaving for the menu, and the next drive is expected to
            // start in it.
            Tap("camera", "menu", "mission 0", "select");
            Assert.Equal(1, Singleton<MnCamera>.ins.indexCurrent);
            Assert.True(Shows("Level4/Hood/View"));
        }
    }
}
