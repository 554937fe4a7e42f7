/*
 * Keeps the player's saved state in four holders built fresh on Awake. The player and settings
 * fields take their starting values from PlayerPrefs when each holder is constructed, and each
 * body record is read from its own JSON entry. Setters write through Put or PlayerPrefs and save
 * at once, so nothing needs a separate save step. Awake depends on MnAsset.ins already holding the
 * Body database, because that database fixes how many body records exist and which id each one
 * has.
 */
using Newtonsoft.Json;
using UnityEngine;
using xLib.Save;

namespace xLib
{
    /// <summary>Read from PlayerPrefs on Awake; each setter writes back at once.</summary>
    public class MnSave : Singleton<MnSave>
    {
        public Asset asset;
        public Player player;
        public Settings settings;
        public Profile profile;

        protected override void Awake()
        {
            // Sets ins first, so the nested holders' use of ins works.
            base.Awake();
            (player, settings, profile, asset) = (new Player(), new Settings(), new Profile(), new Asset());
            var db = Singleton<MnAsset>.ins.dbPart.GetDB("Body").asset;
            // The table is indexed by asset id, so the ids must run 0 to Length - 1; three bodies
            // with ids 0, 1 and 2 fill it exactly.
            asset.body = new SvAssetBody[db.Length];
            foreach (var a in db)
            {
                string json = PlayerPrefs.GetString("Body" + a.id);
                // A body with no saved entry gets a new record with only its id set.
                asset.body[a.id] = json != "" ? JsonConvert.DeserializeObject<SvAssetBody>(json) : new SvAssetBody { id = (byte)a.id };
            }
        }
        static void Put(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public class Asset
        {
            public SvAssetBody[] body;

            public SvAssetBody BodyCurrent
            {
                // The current body is whichever one the saved LastBody points at.
                get => body[ins.player.LastBody];
                set
                {
                    // Stores the record at its id, writes its JSON, and then makes it the last
                    // body, in that order.
                    body[value.id] = value;
                    value.Save();
                    ins.player.LastBody = value.id;
                }
            }
        }
        public class Player
        {
            /// <summary>
            /// These are read when the holder is built, so they reflect PlayerPrefs at Awake.
            /// </summary>
            int lastBody = PlayerPrefs.GetInt("LastBody"), cash = PlayerPrefs.GetInt("Cash");

            public int LastBody { get => lastBody; set => Put("LastBody", lastBody = value); }
            public int Cash { get => cash; set => Put("Cash", cash = value); }
        }
        public class Settings
        {
            int control = PlayerPrefs.GetInt("Control");
            byte camera = (byte)PlayerPrefs.GetInt("Camera");

            public int Control { get => control; set => Put("Control", control = value); }
            public byte Camera { get => camera; set => Put("Camera", camera = value); }
        }
        public class Profile
        {
            string name = PlayerPrefs.GetString("ProfileName");
            /// <summary>
            /// Only the name is persisted; the texture lives in memory alone.
            /// </summary>
            public Texture2D Texture;

            public string Name
            {
                get => name;
                set
                {
                    PlayerPrefs.SetString("ProfileName", name = value);
                    PlayerPrefs.Save();
                }
            }
        }
    }
}
