/*
 * Checks rules the game depends on: safe array reads and growth, the database cursor's wraparound,
 * refusal of overdrafts and survival of saved values across a restart.
 */
using Xunit;
using xLib;
using xLib.Extension;

namespace Tests
{
    public class RulesTests : Game
    {
        [Fact]
        public void ArrayReadsPastTheEndAsDefaultAndGrowsOnSet()
        {
            bool[] flags = null;
            // A null array read past its end yields the default false rather than throwing.
            Assert.False(xArray.Get(flags, 3));
            // Setting index 2 grows the null array to length 3, filling the gap with false.
            xArray.Set(ref flags, 2, true);
            Assert.Equal(new[] { false, false, true }, flags);
            Assert.False(xArray.Get(ref flags, 5));
        }

        [Fact]
        public void DatabaseCursorMovesToAnIdThenWrapsBothWays()
        {
            Start();
            var db = Singleton<MnAsset>.ins.dbPart.GetDB("Body");
            Assert.Equal(2, db.GetByID(2).id);
            // The cursor starts at id 2, so +1 wraps to id 0, -1 wraps back to 2, and a further -1
            // reaches 1.
            Assert.Equal(0, db.GetByOrder(1).id);
            Assert.Equal(2, db.GetByOrder(-1).id);
            Assert.Equal(1, db.GetByOrder(-1).id);
        }

        [Fact]
        public void AddCashRefusesAnOverdraftAndLeavesTheCash()
        {
            Start();
            Save.player.Cash = 100;
            // 100 minus 101 would go negative, so the call returns false and leaves the cash
            // unchanged. Spending exactly the balance is allowed.
            Assert.False(Singleton<MnPlayer>.ins.AddCash(-101));
            Assert.Equal(100, Save.player.Cash);
            Assert.True(Singleton<MnPlayer>.ins.AddCash(-100));
            Assert.Equal(0, Save.player.Cash);
        }

        [Fact]
        public void SaveComesBackAfterARestart()
        {
            Start();
            // The body is edited as a clone and then assigned back, and the test expects that
            // assignment to make body 1 the player's last body after the restart.
            var body = Save.asset.body[1].Cloned();
            body.owned = true;
            body.curWheel = 1;
            xArray.Set(ref body.wheel, 1, true);
            Save.asset.BodyCurrent = body;
            Save.settings.Control = 2;
            Save.settings.Camera = 1;
            Singleton<MnPlayer>.ins.AddCash(42);
            Restart();
            Assert.Equal(1, Save.player.LastBody);
            Assert.True(Save.asset.BodyCurrent.owned);
            Assert.Equal(1, Save.asset.BodyCurrent.curWheel);
            Assert.True(Save.asset.BodyCurrent.wheel[1]);
            Assert.False(Save.asset.body[0].owned);
            Assert.Equal(2, Save.settings.Control);
            Assert.Equal(1, Save.settings.Camera);
            Assert.Equal(42, Save.player.Cash);
        }
    }
}
