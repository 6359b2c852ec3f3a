/*
 * Exercises the audio manager. Playing by tag returns an object that ends with its clip, and a tag
 * bank never repeats its last pick while others remain. A category's volume scales only that
 * category's playing sounds. Game-sound locks are keyed, so game sounds stay silent until every
 * key is released.
 */
using System.Collections.Generic;
using System.Linq;
using Audio;
using UnityEngine;
using Xunit;

public class AudioTests : TestBase
{
    static AudioCategory Category(string name)
    {
        // Reads the manager's private categories list by field name and takes the first entry with
        // the given name; First throws if none matches.
        return Get<List<AudioCategory>>(AudioManager.Instance, "categories").First(c => c.name == name);
    }

    static float Volume(AudioObject sound) { return sound.GetComponent<AudioSource>().volume; }

    [Fact]
    public void PlayByTagRunsTheItemUntilItsClipEnds()
    {
        AudioObject sound = AudioManager.Play(AudioTag.SFX_CollectGeneric);
        Assert.True(sound.IsPlaying);
        Assert.Equal("Game", sound.Category.name);
        Assert.Equal(0.5f, Volume(sound));
        Assert.Contains(sound, AudioManager.GetPlayingAudioObjects());
        Host.Run(0.6f);
        // Unity's overloaded bool makes the object test false once it has been destroyed, here
        // after 0.6 seconds of run time.
        Assert.False(sound);
        Assert.Empty(AudioManager.GetPlayingAudioObjects());
        Assert.Null(AudioManager.Play((AudioItem)null));
    }

    [Fact]
    public void TagBankNeverPicksTheLastTagTwiceInARow()
    {
        var bank = ScriptableObject.CreateInstance<AudioTagBank>();
        Set(bank, "audioTags", new List<AudioTag> { AudioTag.SFX_Janice, AudioTag.SFX_GachaUse, AudioTag.SFX_GachaLand });
        AudioTag last = bank.GetRandomSelection();
        for (int i = 0; i < 50; i++)
        {
            AudioTag next = bank.GetRandomSelection();
            Assert.NotEqual(last, next);
            last = next;
        }
        // With only the last pick left, it is picked again.
        Set(bank, "audioTags", new List<AudioTag> { last });
        Assert.Equal(last, bank.GetRandomSelection());
    }

    [Fact]
    public void CategoryVolumeReachesOnlyItsOwnPlayingSounds()
    {
        AudioObject music = AudioManager.Play(AudioTag.MUSIC_Menu, true);
        AudioObject pickup = AudioManager.Play(AudioTag.SFX_CitizenCollect);
        Category("Music").Volume = 0.5f;
        // Only the music sound changes, to 0.4, while the pickup in another category keeps 0.5.
        Assert.Equal(0.4f, Volume(music), 4);
        Assert.Equal(0.5f, Volume(pickup), 4);
    }

    [Fact]
    public void GameSoundsStaySilentWhileAnyKeyLocksThem()
    {
        AudioObject pickup = AudioManager.Play(AudioTag.SFX_Janice);
        AudioObject button = AudioManager.Play(AudioTag.SFX_ButtonAppear);
        AudioManager.Instance.LockGameSounds("Checkpoint");
        AudioManager.Instance.LockGameSounds("Gacha");
        Assert.Equal(0, Volume(pickup));
        Assert.Equal(1, Volume(button));
        AudioManager.Instance.UnlockGameSounds("Checkpoint");
        // A sound started while one key is still held also plays silent, and the button sound lies
        // outside the locked category and stays at 1.
        Assert.Equal(0, Volume(AudioManager.Play(AudioTag.SFX_Janice)));
        AudioManager.Instance.UnlockGameSounds("Gacha");
        Assert.Equal(0.5f, Volume(pickup));
    }
}
