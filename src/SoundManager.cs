/*
 * A singleton that owns three audio sources: looping background music, one-shot effects and run
 * sounds. Awake creates any source not already assigned, so the others can be set on the object
 * beforehand. Every kind of effect shares the effects source through PlayOneShot, so effects can
 * overlap without cutting each other off. Sound and music mute separately, and muting sound
 * silences both the effects and run sources.
 */
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioClip menuMusic;
    public AudioClip gameplayMusic;
    /// <summary>
    /// Indexed by GameManager.SoundState's numeric value, so entry 0 belongs to NONE and entry 1 to
    /// the button click.
    /// </summary>
    public AudioClip[] stateSounds;
    public AudioClip[] otherSounds;
    public AudioClip[] breakableSounds;
    public AudioClip[] humanSounds;
    public AudioClip[] playerSounds;
    public AudioClip[] maleDeathSounds;
    public AudioClip[] femaleDeathSounds;

    public AudioSource BackgroundSoundSource;
    public AudioSource effectsSoundSource;
    public AudioSource runSoundSource;

    public override void Awake()
    {
        base.Awake();
        if (BackgroundSoundSource == null)
            BackgroundSoundSource = gameObject.AddComponent<AudioSource>();
        if (effectsSoundSource == null)
            effectsSoundSource = gameObject.AddComponent<AudioSource>();
        if (runSoundSource == null)
            runSoundSource = gameObject.AddComponent<AudioSource>();
        // Only music loops; one-shot effects do not need it.
        BackgroundSoundSource.loop = true;
    }

    public void setGameLevelSounds(GameManager.SoundState state)
    {
        // Any state other than MENUSOUND selects the gameplay music.
        BackgroundSoundSource.clip = state == GameManager.SoundState.MENUSOUND ? menuMusic : gameplayMusic;
        BackgroundSoundSource.Play();
    }

    public void playStateSound(GameManager.SoundState state)
    {
        effectsSoundSource.PlayOneShot(stateSounds[(int)state]);
    }

    public void playOtherSound(int index)
    {
        effectsSoundSource.PlayOneShot(otherSounds[index]);
    }

    public void playBreakableSound(int index)
    {
        effectsSoundSource.PlayOneShot(breakableSounds[index]);
    }

    public void playHumanSound(int index)
    {
        effectsSoundSource.PlayOneShot(humanSounds[index]);
    }

    public void playPlayerSound(int index)
    {
        effectsSoundSource.PlayOneShot(playerSounds[index]);
    }

    public void DeathSounds(string gender)
    {
        // Any value other than "female", null included, picks the male clips.
        AudioClip[] clips = gender == "female" ? femaleDeathSounds : maleDeathSounds;
        // Random.Range with ints excludes its upper bound, so with 3 clips it picks index 0, 1 or
        // 2.
        effectsSoundSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
    }

    public void stopRunSound()
    {
        runSoundSource.Stop();
    }

    public void MuteSound()
    {
        effectsSoundSource.mute = true;
        runSoundSource.mute = true;
    }

    public void UnMuteSound()
    {
        effectsSoundSource.mute = false;
        runSoundSource.mute = false;
    }

    public void MuteMusic()
    {
        BackgroundSoundSource.mute = true;
    }

    public void UnMuteMusic()
    {
        BackgroundSoundSource.mute = false;
    }
}
