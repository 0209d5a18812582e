using System.Linq;
using Server;
using UnityEngine;

namespace Game.Tests
{
    public class SoundTests
    {
        [Fact]
        public void MusicPlaysWhileSwitchedOnAndSwitchingSoundsOffMutesOnlyTheEffects()
        {
            World.Fresh();
            PlayerStore store = new PlayerStore("http://127.0.0.1/media/");
            Menu.Start(store, store.NewPlayer());     // its settings: music and sounds on
            DialogueCanvas canvas = DialogueCanvas.Build();
            MusicService.startMusic();
            SoundPreferences.UnmuteSoundGlobally();
            GameObject go = World.Tagged("MusicService");
            go.SetActive(false);
            AudioSource music = go.AddComponent<AudioSource>();
            MusicService service = go.AddComponent<MusicService>();
            service.backgroundMusicClips = new[] { Resources.Load<AudioClip>("music_1"), Resources.Load<AudioClip>("music_2") };
            go.SetActive(true);

            // A track is picked and played; when it ends, the next one starts.
            Headless.Frame();
            Assert.True(music.isPlaying);
            Assert.Contains(music.clip, service.backgroundMusicClips);
            Assert.Equal(service.playbackVolume, music.volume);
            music.Stop();
            Headless.Frame();
            Assert.True(music.isPlaying);

            // Music switched off stops at once and stays off, until it is switched on again.
            MusicService.stopMusic();
            Headless.RunFrames(3);
            Assert.False(music.isPlaying);
            MusicService.startMusic();
            Headless.Frame();
            Assert.True(music.isPlaying);

            // A fade in while a fade out still runs: the music stays on once both times are over.
            MusicService.fadeOut();
            Headless.Frame();
            MusicService.fadeIn();
            Headless.RunFrames(150);
            Assert.False(MusicService.muteMusic);
            Assert.True(music.isPlaying);

            // A button sound plays through the canvas' sound system; sounds switched off mute every
            // source but the music's, and no effect plays any more.
            SoundSystem effects = canvas.manager.GetComponent<SoundSystem>();
            effects.PlaySoundEffect("button");
            AudioSource effectSource = canvas.manager.GetComponent<AudioSource>();
            Assert.False(effectSource.mute);
            SoundPreferences.MuteSoundGlobally();
            Assert.True(effectSource.mute);
            Assert.False(music.mute);
            GameObject scene = new GameObject("Scene");
            SoundSystem later = scene.AddComponent<SoundSystem>();
            later.PlaySoundEffect("button");
            Assert.Null(scene.GetComponent<AudioSource>());
            SoundPreferences.UnmuteSoundGlobally();
            Assert.Empty(Headless.Errors);
        }
    }
}
