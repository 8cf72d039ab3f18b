/*
 * Drives the game's sound manager through the Lua TestSound module: Sound calls a named manager
 * method and returns its first result, and Set writes a manager field, so each check goes the way
 * Lua code goes. Music, fades, setting changes and effect channels are then read from the
 * AudioSource components, with frames stepped through Engine so fades move on. The frame counts
 * assume about 30 frames a second, so a five-second fade is 150 frames and a half-second one 15.
 * Each test starts and ends with Clear, so no source from one test is counted in the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Manager;
using UnityEngine;
using Xunit;

namespace Zero.Tests
{
    /// <summary>
    /// Runs inside the one game already started for the collection.
    /// </summary>
    [Collection("game")]
    public class SoundTests
    {
        /// <summary>
        /// The method name goes first and the arguments after it; ?. and FirstOrDefault give null
        /// when nothing comes back, which the enableSound checks rely on.
        /// </summary>
        static object Sound(string method, params object[] args) => Game.Lua("TestSound.Call", new object[] { method }.Concat(args).ToArray())?.FirstOrDefault();
        static void Set(string field, object value) => Game.Lua("TestSound.Set", field, value);
        /// <summary>
        /// Plays the click effect, on the sound channel unless another is given.
        /// </summary>
        static AudioSource Effect(int channel = SoundFxManager.AUDIO_CHANNEL_SOUND) => (AudioSource)Sound("doPlaySound", "", "effect", "click", false, 0, channel, null);
        /// <summary>
        /// GetComponentsInChildren without includeInactive leaves out sources on inactive objects.
        /// </summary>
        static AudioSource[] Sources => SoundFxManager.instance.AudioListenerObj.GetComponentsInChildren<AudioSource>();

        /// <summary>
        /// clearAudioChannels with no channel, which the last test shows removes music too, then a
        /// frame so the destroyed sources are really gone.
        /// </summary>
        static void Clear()
        {
            Sound("clearAudioChannels");
            Engine.Step();
        }

        // Job 14: music from Lua; changeSceneBG fades the old music out over half a second, then fades the new one in over five.
        [Fact]
        public void MusicPlaysFromLuaAndChangesWithAFade()
        {
            Clear();
            // The music source loops and is parented to the listener object.
            var music = (AudioSource)Sound("doPlayBG", "city", 0);
            Assert.True(music.isPlaying && music.loop && music.clip.name == "city");
            Assert.Same(SoundFxManager.instance.AudioListenerObj.transform, music.transform.parent);
            Clear();

            // With no music playing, the new music starts at volume 0 and fades in.
            Sound("changeSceneBG", "city");
            var city = Sources.Single();
            Assert.True(city.isPlaying);
            Assert.Equal(0, city.volume);
            // 75 frames is 2.5 s at 30 frames a second, half-way through the five-second fade;
            // after 150 it is full.
            Engine.RunFrames(75);
            Assert.InRange(city.volume, 0.05f, 0.95f); // mid-fade
            Engine.RunFrames(75);
            Assert.Equal(1, city.volume);

            Sound("changeSceneBG", "field");
            var volumes = new List<float>();
            // Old music's volume is recorded every frame until a source playing field appears,
            // stopping at 60 frames in any case.
            while (volumes.Count < 60 && !Sources.Any(s => s.clip.name == "field"))
            {
                volumes.Add(city.volume);
                Engine.Step();
            }
            // Half a second at 30 frames a second is 15 frames, with one frame of slack;
            // volumes[7] falls near the middle.
            Assert.InRange(volumes.Count, 15, 16);
            Assert.InRange(volumes[7], 0.05f, 0.95f);
            Assert.InRange(volumes.Last(), 0, 0.99f);
            // The new music is now the only source; the old one has been destroyed, so it reads as
            // null.
            var field = Sources.Single();
            Assert.True(field.isPlaying && field.loop);
            Assert.Equal(0, field.volume);
            Assert.True(city == null);
            Engine.RunFrames(150);
            Assert.Equal(1, field.volume);
            Clear();
        }

        // switchBGState plays the music and fades it in; OnSoundSettingChange sets volumes, replays effects only with the music off
        // (or before any music started).
        [Fact]
        public void SwitchingAndSettingChangesReachTheChannels()
        {
            Clear();
            // Clears the private _normalBG field by reflection so the manager acts as if no music
            // had ever started.
            typeof(SoundFxManager).GetField("_normalBG", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SoundFxManager.instance, null);
            var early = Effect();
            early.Stop();
            // With no music started, this setting change restarts the stopped effect.
            Sound("OnSoundSettingChange", SoundFxManager.AUDIO_CHANNEL_SOUND, false);
            Assert.True(early.isPlaying);
            Clear();
            Sound("changeSceneBG", "city");
            var music = Sources.Single();
            music.Pause();
            // Paused music is played again from volume 0 and faded in; 160 frames cover the 150
            // the fade takes.
            Sound("switchBGState");
            Assert.True(music.isPlaying);
            Assert.Equal(0, music.volume);
            Engine.RunFrames(160);
            Assert.Equal(1, music.volume);
            Assert.True(music.isPlaying);

            var fx = Effect();
            fx.Stop();
            fx.volume = 0.5f;
            // With music playing, this setting resets the effect's volume to 1 but does not replay
            // it.
            Sound("OnSoundSettingChange", SoundFxManager.AUDIO_CHANNEL_SOUND, true);
            Assert.False(fx.isPlaying);
            Assert.Equal(1, fx.volume);
            Sound("OnSoundSettingChange", SoundFxManager.AUDIO_CHANNEL_SOUND, false);
            Assert.False(fx.isPlaying);
            music.Pause();
            // The same call that did nothing while music played now replays the effect, because
            // the music is paused.
            Sound("OnSoundSettingChange", SoundFxManager.AUDIO_CHANNEL_SOUND, false);
            Assert.True(fx.isPlaying);

            // On the music channel the paused music starts again.
            Sound("OnSoundSettingChange", SoundFxManager.AUDIO_CHANNEL_MUSIC, false);
            Assert.True(music.isPlaying);
            Engine.RunFrames(100); // the fade ends here, not in the next test
            Clear();
        }

        // Effects: a source near the listener only, none under an inactive object; channels reused and capped; clearing by type; clearSoundCall; enableSound off.
        [Fact]
        public void EffectsTakeFreeChannelsUpToTheCapAndClear()
        {
            Clear();
            var listener = SoundFxManager.instance.AudioListenerObj.transform.position;
            var near = new GameObject("near");
            var far = new GameObject("far");
            // Near sits 3 units from the listener and far 20; only near gets an effect.
            near.transform.position = listener + new Vector3(3, 0, 0);
            far.transform.position = listener + new Vector3(20, 0, 0);
            try
            {
                // With sound disabled both the effect and the music calls return null.
                Set("enableSound", false);
                Assert.Null(Sound("playSoundEffect", "click", near));
                Assert.Null(Sound("doPlayBG", "city", 0));
                Set("enableSound", true);

                var fx = (GameObject)Sound("playSoundEffect", "click", near);
                // The effect object is made under the object it was played on.
                Assert.Same(near.transform, fx.transform.parent);
                Assert.True(fx.GetComponent<AudioSource>().isPlaying);
                Assert.Null(Sound("playSoundEffect", "click", far));
                far.SetActive(false); // its idle source is passed over
                Assert.True(((GameObject)Sound("playSoundEffect", "click", near)).GetComponent<AudioSource>().isPlaying);
                far.SetActive(true);
                Set("counter", 0);
                // With the counter at 0, the first clearSoundCall keeps the recorded click and the
                // second empties the list.
                Sound("clearSoundCall");
                Assert.Equal(new[] { "click" }, SoundFxManager.instance.soundCall);
                Sound("clearSoundCall");
                Assert.Empty(SoundFxManager.instance.soundCall);
                Clear();

                // Two channels at most: with both busy a third request takes first back, and once
                // second stops it is the one reused.
                Set("MAX_CHANNEL_COUNT", 2);
                AudioSource first = Effect(), second = Effect();
                Assert.NotSame(first, second);
                Assert.Same(first, Effect());
                second.Stop();
                Assert.Same(second, Effect());
                var music = (AudioSource)Sound("doPlayBG", "city", 0);
                // Clearing only the sound channel destroys the effect sources after a frame and
                // leaves music playing.
                Sound("clearAudioChannels", SoundFxManager.AUDIO_CHANNEL_SOUND);
                Engine.Step();
                Assert.True(first == null && second == null);
                Assert.True(music != null && music.isPlaying);
                Sound("clearAudioChannels");
                Engine.Step();
                Assert.True(music == null);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the cap at 2 or sound
                // disabled for later tests.
                Set("MAX_CHANNEL_COUNT", 16);
                Set("enableSound", true);
                Object.Destroy(near);
                Object.Destroy(far);
                Clear();
            }
        }
    }
}
