using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;


namespace Shared
{
    /// <summary>
    /// Holds loaded sounds and music in static banks keyed by alias. Effects are gated on
    /// ScreenManager._instance.settingArray[0] and music on settingArray[1]. A value of 0 lets them
    /// play, and only the methods that read those entries honour them.
    /// </summary>
    public class AudioManager
    {
        private static readonly string soundAssetLocation = "Sounds/";

        private static AudioManager audioManager = null;

        public static AudioManager Instance
        {
            get { return audioManager; }
        }

        /// <summary>
        /// The bank holds all of the Sound Effect instances which are called
        /// by the key value in the dictionary.
        /// </summary>
        public static Dictionary<string, SoundEffectInstance> soundBank = new Dictionary<string, SoundEffectInstance>();

        /// <summary>
        /// The bank holds all of the songs which are called
        /// by the key value in the dictionary.
        /// </summary>
        public static Dictionary<string, Song> musicBank = new Dictionary<string, Song>();

        /// <summary>
        /// Loads the individual sound as a SoundEffect and pulls the
        /// SoundEffectInstance from it which is ultimately stored in a dictionary
        /// for future use.
        /// </summary>
        /// <param name="contentName">The file name of the sound file. No extension necessary.</param>
        /// <param name="alias">The key name of the sound.</param>
        /// <param name="contentManager">The XNA ContentManager which is loading the asset.</param>
        public static void LoadSound(string contentName, string alias, ContentManager contentManager)
        {
            //Load the SoundEffect and create an instance of it
            SoundEffect soundEffect = contentManager.Load<SoundEffect>(soundAssetLocation + contentName);
            // Each call creates a fresh instance, even when the same file is loaded again. One
            // SoundEffectInstance plays only one copy at a time, so "coin", "coin1" and "coin2"
            // are three independent players of one sound.
            SoundEffectInstance soundInstance = soundEffect.CreateInstance();

            //Check to see if the dictionary contains the provided alias. If it doesn't, add it.
            if (!soundBank.ContainsKey(alias))
            {
                // On a duplicate alias the first instance stays and the new one is dropped.
                soundBank.Add(alias, soundInstance);
            }
        }


        /// <summary>
        /// Loads the individual music file for future use. No extension necessary.
        /// </summary>
        /// <param name="contentName">The file name of the mp3 file. No extension necessary.</param>
        /// <param name="alias">The key name of the sound.</param>
        /// <param name="contentManager">The XNA ContentManager which is loading the asset.</param>
        public static void LoadSong(string contentName, string alias, ContentManager contentManager)
        {
            Song song = contentManager.Load<Song>(soundAssetLocation + contentName);

            //Check to see if the dictionary contains the provided alias. If it doesn't, add it.
            if (!musicBank.ContainsKey(alias))
            {
                musicBank.Add(alias, song);
            }
        }


        /// <summary>
        /// A file repeated under numbered aliases can overlap itself, one copy per alias.
        /// </summary>
        public static void LoadSounds(ContentManager contentManager)
        {
            LoadSound("coin", "coin", contentManager);
            LoadSound("coin", "coin1", contentManager);
            LoadSound("coin", "coin2", contentManager);
            LoadSound("complete_level", "clear", contentManager);
            LoadSound("flow_close_loop", "close_loop", contentManager);
            LoadSound("flow_undraw", "undraw1", contentManager);
            LoadSound("flow_undraw", "undraw2", contentManager);
            LoadSound("flow_undraw", "undraw3", contentManager);
            LoadSound("flow_undraw", "undraw4", contentManager);
            LoadSound("flow_draw01", "draw1", contentManager);
            LoadSound("flow_draw02", "draw2", contentManager);
            LoadSound("flow_draw03", "draw3", contentManager);
            LoadSound("flow_draw04", "draw4", contentManager);
            LoadSound("flow_draw05", "draw5", contentManager);
            LoadSound("flow_draw06", "draw6", contentManager);
            LoadSound("flow_draw07", "draw7", contentManager);
            LoadSound("flow_draw08", "draw8", contentManager);
            LoadSound("flow_draw09", "draw9", contentManager);
            LoadSound("flow_draw10", "draw10", contentManager);
            LoadSound("flow_draw11", "draw11", contentManager);
            LoadSound("flow_draw12", "draw12", contentManager);
            LoadSound("flow_draw13", "draw13", contentManager);
            LoadSound("flow_draw14", "draw14", contentManager);
            LoadSound("flow_draw15", "draw15", contentManager);
            LoadSound("flow_draw16", "draw16", contentManager);
            LoadSound("flow_draw17", "draw17", contentManager);
            LoadSound("flow_draw18", "draw18", contentManager);
            LoadSound("flow_draw19", "draw19", contentManager);
            LoadSound("flow_draw20", "draw20", contentManager);
            LoadSound("star_01", "star_01", contentManager);
            LoadSound("star_02", "star_02", contentManager);
            LoadSound("star_03", "star_03", contentManager);

        }

        public static void LoadMusic(ContentManager contentManager)
        {
            LoadSong("hearts_bg", "bg", contentManager);
        }

        /// <summary>
        /// Returns a SoundEffectInstance matching the provided keyname so
        /// properties can be tweaked.
        /// </summary>
        /// <param name="soundName">
        /// The key name of the sound which was provided in the LoadSounds()
        /// method. Not the file name.
        /// </param>
        public SoundEffectInstance this[string soundName]
        {
            // An unknown alias yields null rather than throwing, so callers must check before
            // changing properties.
            get { return (soundBank.ContainsKey(soundName)) ? soundBank[soundName] : null; }
        }




        /// <summary>
        /// Plays the sound using the default settings. The isLooped property is false
        /// and the volume is 1.0f.
        /// </summary>
        /// <param name="soundName">The key name of the sound to be played.</param>
        public static void PlaySound(string soundName)
        {
            // 0 means sound effects are enabled. Any other value makes this a silent no-op.
            if (ScreenManager._instance.settingArray[0] == 0)
                if (soundBank.ContainsKey(soundName))
                    soundBank[soundName].Play();
        }

        /// <summary>
        /// Plays the sound effect with custom provided settings.
        /// </summary>
        /// <param name="soundName">The key name of the sound to be played.</param>
        /// <param name="isLooped">Toggles if the sound is looped.</param>
        public static void PlaySound(string soundName, bool isLooped)
        {
            // Unlike PlaySound(string), this overload and the volume overload do not read
            // settingArray.
            if (soundBank.ContainsKey(soundName))
            {
                // IsLooped is written only when it differs, so an instance already in the
                // requested mode is left untouched.
                if (soundBank[soundName].IsLooped != isLooped)
                    soundBank[soundName].IsLooped = isLooped;

                soundBank[soundName].Play();
            }
        }

        public static bool ReturnSoundState(string soundName)
        {
            // Reports false whenever effects are disabled or the alias is unknown, not only when
            // the sound is idle.
            if (ScreenManager._instance.settingArray[0] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                    return soundBank[soundName].State == SoundState.Playing;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Rotates through up to three instances, effectName, then effectName + "1", then
        /// effectName + "2", and picks the first one not playing. When all three are busy, the base
        /// one is played again. A missing alias counts as not playing.
        /// </summary>
        public static void PlayEffect(string effectName)
        {
            if (ReturnSoundState(effectName))
            {
                if (ReturnSoundState(effectName + "1"))
                {
                    if (ReturnSoundState(effectName + "2"))
                    {
                        PlaySound(effectName);
                    }
                    else
                    {
                        PlaySound(effectName + "2");
                    }
                }
                else
                {
                    PlaySound(effectName + "1");
                }
            }
            else
            {
                PlaySound(effectName);
            }
        }

        /// <summary>
        /// Plays the sound effect with custom provided settings.
        /// </summary>
        /// <param name="soundName">The key name of the sound to be played.</param>
        /// <param name="isLooped">Toggles if the sound is looped.</param>
        /// <param name="volume">Controls the volume of the sound file played: 0.0f is silence, 1.0f is max volume.</param> 
        public static void PlaySound(string soundName, bool isLooped, float volume)
        {
            if (soundBank.ContainsKey(soundName))
            {
                if (soundBank[soundName].IsLooped != isLooped)
                    soundBank[soundName].IsLooped = isLooped;

                // The volume stays on the shared instance, so later PlaySound(string) calls for
                // this alias reuse it.
                soundBank[soundName].Volume = volume;

                soundBank[soundName].Play();
            }
        }


        /// <summary>
        /// Stops the sound if it is playing. In the event the sound is not located
        /// in the dictionary or the sound is not playing, this method returns silently.
        /// </summary>
        /// <param name="soundName">The key name of the sound to be played.</param>
        public static void StopSound(string soundName)
        {
            if (soundBank.ContainsKey(soundName))
            {
                soundBank[soundName].Stop();
            }
        }


        /// <summary>
        /// Stops all sounds which are playing.
        /// </summary>
        public static void StopSounds()
        {
            foreach (SoundEffectInstance soundEffectInstance in soundBank.Values)
            {
                // Instances already stopped are skipped.
                if (soundEffectInstance.State != SoundState.Stopped)
                    soundEffectInstance.Stop();
            }
        }


        /// <summary>
        /// Pauses or resumes any sounds which are currently in their opposite
        /// pause state. Pass 'true' to resume paused sounds or false to pause
        /// the playing sounds. Useful for OS interruptions.
        /// </summary>
        /// <param name="resumeSounds">
        /// True to resume paused sounds. False to pause playing sounds.
        /// </param>
        public static void PauseResumeSounds(bool resumeSounds)
        {
            // Only instances in the opposite state are touched, so stopped sounds stay stopped on
            // resume.
            SoundState soundState = (resumeSounds) ? SoundState.Paused : SoundState.Playing;
            foreach (SoundEffectInstance soundEffectInstance in soundBank.Values)
            {
                if (soundEffectInstance.State == soundState)
                {
                    if (resumeSounds)
                        soundEffectInstance.Resume();
                    else
                        soundEffectInstance.Pause();
                }
            }
        }



        public static void PlayMusic()
        {
            PlayMusic("bg", true);
        }

        /// <summary>
        /// Plays the music with custom provided settings.
        /// </summary>
        /// <param name="musicSoundName">The key name of the sound to be played.</param>
        /// <param name="isRepeat">Toggles if the sound is looped.</param>
        public static void PlayMusic(string musicSoundName, bool isRepeat)
        {
            // 0 means music is enabled.
            if (ScreenManager._instance.settingArray[1] == 0)
            {
                // GameHasControl is false while other media owns the player, and the game then
                // leaves the player alone.
                if (!MediaPlayer.GameHasControl)
                    return;
                if (musicBank.ContainsKey(musicSoundName))
                {
                    // Stopping first makes the new song replace the current one. If Play then
                    // throws, the exception is swallowed and music stays stopped.
                    if (MediaPlayer.State != MediaState.Stopped)
                        MediaPlayer.Stop();
                    try
                    {
                        MediaPlayer.Play(musicBank[musicSoundName]);
                        MediaPlayer.IsRepeating = isRepeat;
                        // Every call resets the player volume to half.
                        MediaPlayer.Volume = 0.5f;
                    }
                    catch (UnauthorizedAccessException) { /* ignore */ }
                    catch (InvalidOperationException) { /* ignore */ }
                }
            }
        }

        /// <summary>
        /// Plays the music with custom provided settings, leaving the volume unchanged.
        /// </summary>
        /// <param name="musicSoundName">The key name of the sound to be played.</param>
        /// <param name="isRepeat">Toggles if the sound is looped.</param>
        public static void PlayBackgroundMusic(string musicSoundName, bool isRepeat)
        {
            // Same as PlayMusic, but keeps whatever MediaPlayer.Volume was last set.
            if (ScreenManager._instance.settingArray[1] == 0)
            {
                if (!MediaPlayer.GameHasControl)
                    return;
                if (musicBank.ContainsKey(musicSoundName))
                {
                    if (MediaPlayer.State != MediaState.Stopped)
                        MediaPlayer.Stop();
                    try
                    {
                        MediaPlayer.Play(musicBank[musicSoundName]);
                        MediaPlayer.IsRepeating = isRepeat;
                    }
                    catch (UnauthorizedAccessException) { /* ignore */ }
                    catch (InvalidOperationException) { /* ignore */ }
                }
            }
        }

        /// <summary>
        /// Stops the music from playing if it is playing.
        /// </summary>
        public static void StopMusic()
        {
            // Does not read settingArray, so it stops music even when the music setting is off.
            if (!MediaPlayer.GameHasControl)
                return;
            {
                if (MediaPlayer.State != MediaState.Stopped)
                    MediaPlayer.Stop();
            }

        }

    }

}
