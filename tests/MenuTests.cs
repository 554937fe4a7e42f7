/*
 * Drives the game's menu scenes through simulated taps and checks what they display, which level
 * number gets loaded, mission selection state, the showcase slots, the signed-in profile and the
 * analytics tracker setup. Each test first calls Start from the shared Game base. It then asserts
 * on labelled scene paths through Shows and on static manager fields.
 */
using System;
using Example;
using Xunit;
using xLib;
using xLib.Asset;
using xLib.xProject;
using xLib.xProject.Helper;

namespace Tests
{
    public class MenuTests : Game
    {
        [Fact]
        public void TapsLeadFromTheMenuThroughTheGarageIntoTheDrivingLevel()
        {
            Start();
            Assert.True(Shows("Level1/Mission1/Name: Delivery"));
            // The raw host tap is expected to report false for this target on the opening menu,
            // while the remaining steps go through the Tap helper.
            Assert.False(Host.Tap("fly 1"));
            Tap("mission 0");
            // Tapping mission 0 moves from level 1 to level 3, and selecting there moves on to
            // level 4.
            Assert.Equal(3, MnLoader.loadedLevel);
            Assert.True(Shows("Level3/Powers/Name: Hatch"));
            Tap("select");
            Assert.Equal(4, MnLoader.loadedLevel);
            Assert.True(Shows("Level4/Hud/Info: Fasten your seatbelt!"));
        }

        [Fact]
        public void MissionTileShowsItsMissionAndATapChoosesIt()
        {
            Start();
            Assert.True(Shows("Level1/Mission1/Cash: 500"));
            Assert.True(Shows("Level1/Mission1/Time: 01:30"));
            Assert.True(Shows("Level1/Mission1/Picture [Delivery]"));
            Assert.True(Shows("Level1/Mission1/Tier [Tier2]"));
            Tap("mission 1");
            // A tile tap records mode 1 and the tile's own index as the current mission.
            Assert.Equal(1, MnMission.mode);
            Assert.Equal(1, MnMission.indexCurrent);
            Assert.Equal("Delivery", MnMission.asset.assetName);
            Assert.Equal(3, MnLoader.loadedLevel);
        }

        [Fact]
        public void TileTimeKeepsTheMinutesPastAnHour()
        {
            Start();
            var tile = Host.Find<ButtonMission>(b => b.index == 1);
            ((AssetMission)Singleton<MnAsset>.ins.dbAsset.GetDB("Mission").GetByIndex(1)).time = 3725;
            // Toggling the tile off and on makes it refresh its text from the edited mission
            // record.
            tile.gameObject.SetActive(false);
            tile.gameObject.SetActive(true);
            Assert.Equal("62:05", tile.textTime.text);
        }

        [Fact]
        public void BriefingShowsTheMissionAndItsStartClosesItIntoTheGarage()
        {
            Start();
            // Nullable, so the final assertion fails both when no message arrives and when true
            // arrives.
            bool? open = null;
            Action<bool> listener = value => open = value;
            Messenger<bool>.AddListener("refPopMission", listener);
            Tap("brief 1");
            Assert.True(Shows("Level1/Briefing/Header: Delivery"));
            Assert.True(Shows("Level1/Briefing/Info: Deliver the parcel in time without crashing."));
            Assert.True(Shows("Level1/Briefing/Picture [Delivery]"));
            Assert.True(Shows("Level1/Briefing/Background [Delivery]"));
            Tap("start");
            // The listener is removed before asserting so it cannot outlive this test.
            Messenger<bool>.RemoveListener("refPopMission", listener);
            Assert.False(open);
            Assert.Equal(3, MnLoader.loadedLevel);
        }

        [Fact]
        public void ShowcaseFillsItsSlotsOnceTheListIsDownloaded()
        {
            Start();
            var slot = Host.Find<InfoShowcase>(s => s.index == 0);
            Assert.Equal("Tyre Shop", slot.textName.text);
            Assert.Equal("showcase/partner1.png", slot.loadSprite[1].image.sprite.texture.name);
            // The second slot stays unfilled.
            Assert.Null(Host.Find<InfoShowcase>(s => s.index == 1).textName.text);
            Assert.Contains("OpenURL: https://partner.example/tyres", Printed(() => Tap("link 0")));
            var sprite = slot.loadSprite[0].image.sprite;
            Tap("menu");
            // Assert.Same checks reference identity, so reopening the menu must keep the already
            // loaded sprite instead of replacing it.
            Assert.Same(sprite, Host.Find<InfoShowcase>(s => s.index == 0).loadSprite[0].image.sprite);
        }

        [Fact]
        public void ProfileFollowsTheSignInUntilItIsDestroyed()
        {
            Start();
            Tap("login Ann");
            Assert.Equal("Ann", Save.profile.Name);
            Assert.Equal("Ann", Save.profile.Texture.name);
            // Changing the source profile shows whether the save copy follows it on the next menu
            // visit.
            Singleton<MnFacebook>.ins.profile.name = "Bea";
            Tap("menu");
            Assert.Equal("Bea", Save.profile.Name);
            // Once the menu has been left for a mission, a later sign-in no longer changes the
            // saved profile.
            Tap("mission 0", "login Cid");
            Assert.Equal("Bea", Save.profile.Name);
        }

        [Fact]
        public void AnalyticsGetsTheTrackingCodeAndVersionThenLogsScreens()
        {
            Start();
            var tracker = Singleton<MnAnalytics>.ins.googleAnalytics;
            Assert.True(tracker.gameObject.activeSelf);
            Assert.Equal("UA-00000000-1", tracker.IOSTrackingCode);
            Assert.Equal("UA-00000000-1", tracker.androidTrackingCode);
            Assert.Equal("UA-00000000-1", tracker.otherTrackingCode);
            Assert.Equal("com.example.driving", tracker.bundleIdentifier);
            // The version string joins the bundle identifier, version and platform with " - ".
            Assert.Equal("com.example.driving - 1.0 - LinuxPlayer", tracker.bundleVersion);
            Assert.Contains("Garage", Printed(() => Singleton<MnAnalytics>.ins.LogScreen("Garage")));
        }
    }
}
