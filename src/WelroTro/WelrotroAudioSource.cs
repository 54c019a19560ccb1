/*
 * Keeps the requested music and sound names and whether music counts as playing, gated by the
 * music and sound switches in PlayerInfo.instance.playerData, with one shared instance created on
 * the first GetInstance call.
 */
using WelroTro.Data.PlayerData;

namespace WelroTro
{
    /// <summary>
    /// Background music and sound effects, switched by the player's music and sound settings.
    /// </summary>
    public class WelrotroAudioSource
    {
        private static WelrotroAudioSource _instance = null;

        public static WelrotroAudioSource GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroAudioSource();
            }
            return _instance;
        }

        private string musicName = string.Empty;
        private string soundName = string.Empty;
        private bool musicPlaying;

        public void PlayMusicOnName(string name)
        {
            musicName = name;
            // Music counts as playing only while the player's music switch is on, but the name is
            // kept either way so that DynamicMusic can resume it later.
            musicPlaying = PlayerInfo.instance.playerData.playerMusic;
        }

        public void StopMusic()
        {
            musicPlaying = false;
        }

        public void PlaySoundOnName(string name)
        {
            // With sound off the request is dropped and the previous name stays.
            if (PlayerInfo.instance.playerData.playerSound)
            {
                soundName = name;
            }
        }

        public void DynamicMusic(bool isOn)
        {
            PlayerInfo.instance.playerData.playerMusic = isOn;
            // Turning music on marks it playing only if some music was requested before.
            musicPlaying = isOn && musicName != string.Empty;
        }

        public void DynamicSound(float volume)
        {
            PlayerInfo.instance.playerData.playerSound = volume > 0;
        }
    }
}
