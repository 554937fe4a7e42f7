namespace xLib
{
    public class MnPlayer : Singleton<MnPlayer>
    {
        /// <summary>
        /// Refuses any change that would leave negative cash: with 100, AddCash(-150) returns false
        /// and cash stays 100.
        /// </summary>
        public bool AddCash(int amount)
        {
            var player = Singleton<MnSave>.ins.player;
            if (player.Cash + amount < 0)
                return false;
            player.Cash += amount;
            return true;
        }
    }
}
