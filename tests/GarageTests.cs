/*
 * Checks the garage screen through host taps. It covers browsing bodies with next and prev, the
 * preview built under buildPivot, the stats panel, buying bodies, paint and wheels, which items
 * are locked on which body, the tier check on select, and reset and unlock. From the first body,
 * next reaches Sedan and then Sport, and prev wraps straight to Sport; the tests rely on this
 * order to pick bodies. Restart rereads the save file to check what was actually written.
 */
using Xunit;
using xLib;
using xLib.xProject;

namespace Tests
{
    public class GarageTests : Game
    {
        static MnGarage Garage => Singleton<MnGarage>.ins;

        /// <summary>
        /// Passing true finds the body even when its object or a parent is switched off; with no
        /// body built, reading assetName throws a NullReferenceException.
        /// </summary>
        static string Preview => Garage.buildPivot.GetComponentInChildren<AssetBody>(true).assetName;

        [Fact]
        public void PickingABodyPreviewsItAndSavesOnlyAUsableOne()
        {
            Start();
            Save.asset.body[2].owned = true;
            Tap("mission 0", "next");
            Assert.Equal("Sedan", Preview);
            // Exactly one preview stays under the pivot, so a new pick replaces the old one rather
            // than stacking.
            Assert.Equal(1, Garage.buildPivot.childCount);
            Assert.True(Shows("Level3/PricePanel/Price: 1000$"));
            Assert.False(Garage.refUnlockBody.activeSelf);
            // The unowned Sedan leaves LastBody at 0, while the owned Sport is saved as 2.
            Assert.Equal(0, Save.player.LastBody);
            Tap("next");
            Assert.Equal("Sport", Preview);
            Assert.False(Garage.refObjPrice.activeSelf);
            Assert.True(Garage.refUnlockBody.activeSelf);
            Assert.Equal(2, Save.player.LastBody);
            // next from Sport wraps to the first body, so two prev steps land on Sedan.
            Tap("next", "prev", "prev");
            Assert.Equal("Sedan", Preview);
        }

        [Fact]
        public void StatsPanelShowsThePreviewedBody()
        {
            Start();
            Tap("mission 0", "prev");
            Assert.True(Shows("Level3/Powers/Name: Sport"));
            Assert.True(Shows("Level3/Powers/Class: B class"));
            Assert.True(Shows("Level3/Powers/Speed = 0.56"));
            Assert.True(Shows("Level3/Powers/SpeedLabel: 280 Km/h"));
            Assert.True(Shows("Level3/Powers/TorqueLabel: 2600.0"));
            Assert.True(Shows("Level3/Powers/Licence [Tier2]"));
            Assert.True(Shows("Level3/Powers/LicenceInfo: You can take B class missions."));
        }

        [Fact]
        public void BuyingABodyPaysOwnsAndSavesItButNotWhenShortOfCash()
        {
            Start();
            Save.player.Cash = 1500;
            Tap("mission 0", "prev", "buy");
            // Cash stays at 1500, so Sport costs more than that and the purchase is refused.
            Assert.Equal(1500, Save.player.Cash);
            Assert.False(Save.asset.body[2].owned);
            // From Sport, two next taps wrap to index 0 and then reach Sedan at index 1; buying it
            // leaves 1500 − 1000 = 500.
            Tap("next", "next", "buy");
            Restart();
            Assert.Equal(500, Save.player.Cash);
            Assert.True(Save.asset.body[1].owned);
            Assert.Equal(1, Save.player.LastBody);
        }

        [Fact]
        public void PaintAndWheelsArePreviewedButSavedOnlyOnceOwnedOnThatBody()
        {
            Start();
            Save.player.Cash = 1000;
            // Choosing color 1 only previews it: the built body shows id 1 while the saved
            // curColor stays 0.
            Tap("mission 0", "color 1");
            Assert.Equal(1, Garage.buildPivot.GetComponentInChildren<AssetColor>(true).id);
            Assert.Equal(0, Save.asset.BodyCurrent.curColor);
            Assert.True(Shows("Level3/Colors/Color#1/Lock"));
            Tap("buy");
            // The paint cost 1000 − 800 = 200; the wheel then costs 400, leaving 400.
            Assert.Equal(800, Save.player.Cash);
            Assert.Equal(1, Save.asset.BodyCurrent.curColor);
            Assert.True(Shows("Level3/Colors/Color#1/Selected"));
            Assert.False(Shows("Level3/Colors/Color#1/Lock"));
            Tap("wheel 1", "buy");
            Assert.Equal(400, Save.player.Cash);
            Assert.True(Save.asset.BodyCurrent.wheel[1]);
        }

        [Fact]
        public void AnItemIsLockedUnlessFreeOrOwnedOnThisBody()
        {
            Start();
            // Slot 0 is unowned yet unlocked, so it counts as free. Slot 2 is owned only on body 0
            // and shows locked again on body 1.
            Save.asset.body[0].color = new[] { false, false, true };
            Tap("mission 0");
            Assert.False(Shows("Level3/Colors/Color#0/Lock"));
            Assert.True(Shows("Level3/Colors/Color#1/Lock"));
            Assert.False(Shows("Level3/Colors/Color#2/Lock"));
            Tap("next");
            Assert.True(Shows("Level3/Colors/Color#2/Lock"));
        }

        [Fact]
        public void SelectWarnsWhenTheBodyIsBelowTheMissionsTierElseDrives()
        {
            Start();
            Save.asset.body[2].owned = true;
            Tap("mission 1", "select");
            // Level 3 stays loaded and a popup explains that the first body is below tier B. prev
            // then picks the owned Sport, and select loads level 4.
            Assert.Equal(3, MnLoader.loadedLevel);
            Assert.True(Singleton<MnPopup>.ins.window.activeSelf);
            Assert.Equal("This mission needs a B vehicle.", Singleton<MnPopup>.ins.textInfoWindow.text);
            Tap("prev", "select");
            Assert.Equal(4, MnLoader.loadedLevel);
            Assert.Equal(140, Singleton<MnAvatar>.ins.controller.maxspeed);
        }

        [Fact]
        public void ResetBringsBackTheLastBodyAndUnlockOwnsOne()
        {
            Start();
            Tap("mission 0", "next", "reset");
            // Sedan was only previewed, so reset returns to the saved LastBody 0.
            Assert.Equal("Hatch", Preview);
            Tap("unlock 2");
            // Rereading the file proves that unlock saved the ownership.
            Restart();
            Assert.True(Save.asset.body[2].owned);
        }
    }
}
