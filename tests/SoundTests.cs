/*
 * Checks the sound manager through the player helpers: the slider sets the effect volume, named
 * sounds play on temporary sources, queued names play one after another with nothing heard for an
 * unknown name, and the toggle silences effects. Playing counts only sources named TempAudio that
 * are still playing, so a finished clip drops out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    private static AudioSource[] Playing() => Find<SoundManager>().GetComponentsInChildren<AudioSource>()
        .Where(s => s.isPlaying && s.name == "TempAudio").ToArray();

    [Fact]
    public void NamedSoundsPlayAtTheSfxVolumeOneAfterAnotherAndStopWhenSfxIsOff()
    {
        Player.Slide("SfxSlider", 0.3f);
        Player.Wait(1);
        AudioClip clip = SoundManager.GetInstance().PlayNameSound("sfxFound");
        AudioSource source = Playing().Single();
        Assert.Same(clip, source.clip);
        Assert.Equal("sfxFound", clip.name);
        Assert.Equal(0.3f, source.volume);
        // After a second the found clip has ended.
        Player.Wait(1);
        Assert.Empty(Playing());

        SoundManager.GetInstance().PlayQuedSounds(new[] { "sfxClue", "unknown", "sfxHold" });
        Player.Wait(Player.FrameTime);
        Assert.Equal("sfxClue", Playing().Single().clip.name);
        // At 0.4 s the clue clip is still alone, and by 0.5 s the hold clip has replaced it.
        Player.Wait(0.4f);
        Assert.Equal("sfxClue", Playing().Single().clip.name);
        Player.Wait(0.1f);
        Assert.Equal("sfxHold", Playing().Single().clip.name);

        // Turning effects off stops the current sound and blocks new ones.
        Player.Toggle("SfxToggle");
        Assert.Empty(Playing());
        SoundManager.GetInstance().PlayNameSound("sfxFound");
        Assert.Empty(Playing());
    }
}
