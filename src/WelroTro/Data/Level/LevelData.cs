using System.Collections.Generic;

namespace WelroTro.Data.Level
{
    /// <summary>
    /// Settings and monsters of the level being played.
    /// </summary>
    public class LevelData
    {
        public LevelManagerData levelManager;

        /// <summary>
        /// Null when the level has no monsters.
        /// </summary>
        public IList<MosterData> levelMoster;
    }
}
