using xLib.Asset;

namespace xLib
{
    /// <summary>
    /// Holds two keyed databases: car parts and other assets.
    /// </summary>
    public class MnAsset : Singleton<MnAsset>
    {
        public DBList dbPart;
        public DBList dbAsset;
    }
}
