/*
 * Plays game audio through three AudioSources: one looping music source, one looping ambient
 * source and one shared source for overlapping one-shot effects. In Awake, clips set in the
 * Inspector are copied into per-category dictionaries keyed by the enums. Every Play method looks
 * up its clip in those dictionaries, so Awake must have run before any call. The surviving
 * instance persists across scene loads and starts music at once. Muting works on two groups:
 * effects together with ambience, and music alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManagerNew : SingletonForScripts<SoundManagerNew> {
    #region ENUMS
    /// <summary>
    /// NONE is mapped to a null clip, so PlayBGMSound(BGM.NONE) stops the music instead of playing
    /// something.
    /// </summary>
    public enum BGM {
        NONE,
        MAIN_MENU,
        GAME_PLAY,
    }

    #region ENV

    public enum EnvironmentSound {
        NONE,
        NIGHT_MODE,
        RAIN_MODE,
    }

    #endregion

    public enum FollySound {
        NONE
    }

    public enum GameSound {
        NONE,
        LEVEL_SUCCESS,
        LEVEL_FAIL,
        BUTTON_CLICK,
        COLLECTIBLE,
        UPGRADE
    }

    public enum NPCSound {
        NONE
    }

    public enum PlayerSound {
        NONE,
        PLAYER_RUN,
        PLAYER_JUMP,
        PLAYER_ATTACK,
        PLAYER_DEATH,
        PLAYER_HIT,
        PLAYER_EAT
    }

    #endregion

    #region PRIVATE MEMBER VARIABLES

    /// <summary>
    /// These dictionaries stay null until AssignSoundReferences runs in Awake; a Play call before
    /// then throws NullReferenceException.
    /// </summary>
    Dictionary<BGM, AudioClip> bgmSounds;
    Dictionary<PlayerSound, AudioClip> playerSounds;
    Dictionary<NPCSound, AudioClip> npcSounds;
    Dictionary<EnvironmentSound, AudioClip> envSounds;
    Dictionary<FollySound, AudioClip> follySounds;
    Dictionary<GameSound, AudioClip> gameSounds;

    [SerializeField]
    AudioSource sfxAudioSource;

    [SerializeField]
    AudioSource bgmAudioSource;

    [SerializeField]
    AudioSource envAudioSource;

    [SerializeField]
    private AudioClip mainMenuMusic;
    
    [SerializeField]
    private AudioClip gameplayMusic;

    #region ENV

    [SerializeField]
    private AudioClip NightMode;

    [SerializeField]
    private AudioClip RainMode;

    #endregion

    #region PLAYER

    [SerializeField]
    private AudioClip playerRun;

    [SerializeField]
    private AudioClip playerJump;

    [SerializeField]
    private AudioClip playerAttack;

    [SerializeField]
    private AudioClip playerDeath;

    [SerializeField]
    private AudioClip playerHit;

    [SerializeField]
    private AudioClip playerEat;

    #endregion

    #region UI

    [SerializeField]
    private AudioClip levelSuccess;

    [SerializeField]
    private AudioClip levelFail;

    [SerializeField]
    private AudioClip buttonClick;

    [SerializeField]
    private AudioClip collectible;

    [SerializeField]
    private AudioClip upgrade;

    #endregion

    #endregion

    #region PUBLIC MEMBER VARIABLES

    /// <summary>
    /// Picks the track that starts in Awake: true starts MAIN_MENU, false starts GAME_PLAY.
    /// </summary>
    public bool isDualAudio;

    #endregion

    /// <summary>
    /// DontDestroyOnLoad keeps this object and its audio sources alive across scene loads, so music
    /// carries on through scene changes; the copy that a reloaded scene brings goes at once.
    /// </summary>
    void Awake() {
        if (Instance != this) {
            Destroy(gameObject);
            return;
        }
        // The dictionaries must be filled before PlayBGMSound below, because it looks its clip up
        // in them.
        DontDestroyOnLoad(gameObject);
        AssignSoundReferences();
        if (isDualAudio) {
            PlayBGMSound(BGM.MAIN_MENU);
        }
        else {
            PlayBGMSound(BGM.GAME_PLAY);
        }
    }

    /// <summary>
    /// Every declared enum value, including each NONE, gets an entry, so the getters' indexer
    /// lookups cannot miss. A new enum member not added here throws KeyNotFoundException when
    /// requested. Each call builds fresh dictionaries, so running this again does not hit Add's
    /// duplicate-key exception.
    /// </summary>
    private void AssignSoundReferences() {
        #region BGM

        bgmSounds = new Dictionary<BGM, AudioClip>();
        bgmSounds.Add(BGM.NONE, null);
        bgmSounds.Add(BGM.MAIN_MENU, mainMenuMusic);
        bgmSounds.Add(BGM.GAME_PLAY, gameplayMusic);

        #endregion

        #region PLAYER

        playerSounds = new Dictionary<PlayerSound, AudioClip>();
        playerSounds.Add(PlayerSound.NONE, null);
        playerSounds.Add(PlayerSound.PLAYER_RUN, playerRun);
        playerSounds.Add(PlayerSound.PLAYER_JUMP, playerJump);
        playerSounds.Add(PlayerSound.PLAYER_ATTACK, playerAttack);
        playerSounds.Add(PlayerSound.PLAYER_DEATH, playerDeath);
        playerSounds.Add(PlayerSound.PLAYER_HIT, playerHit);
        playerSounds.Add(PlayerSound.PLAYER_EAT, playerEat);

        #endregion

        #region NPC

        npcSounds = new Dictionary<NPCSound, AudioClip>();
        npcSounds.Add(NPCSound.NONE, null);

        #endregion

        #region ENV

        envSounds = new Dictionary<EnvironmentSound, AudioClip>();
        envSounds.Add(EnvironmentSound.NONE, null);
        envSounds.Add(EnvironmentSound.NIGHT_MODE, NightMode);
        envSounds.Add(EnvironmentSound.RAIN_MODE, RainMode);

        #endregion

        #region FOLLY

        follySounds = new Dictionary<FollySound, AudioClip>();
        follySounds.Add(FollySound.NONE, null);

        #endregion

        #region GAMESOUND

        gameSounds = new Dictionary<GameSound, AudioClip>();
        gameSounds.Add(GameSound.NONE, null);
        gameSounds.Add(GameSound.LEVEL_SUCCESS, levelSuccess);
        gameSounds.Add(GameSound.LEVEL_FAIL, levelFail);
        gameSounds.Add(GameSound.BUTTON_CLICK, buttonClick);
        gameSounds.Add(GameSound.COLLECTIBLE, collectible);
        gameSounds.Add(GameSound.UPGRADE, upgrade);

        #endregion
    }


    #region AUDIO HANDLING

    /// <summary>
    /// Only MENUSOUND and GAMEPLAYSOUND change the music; any other state leaves the current track
    /// as it is.
    /// </summary>
    public void SetStateBasedBGM(GameManager.SoundState soundState) {
        if (soundState.Equals(GameManager.SoundState.MENUSOUND)) {
            PlayBGMSound(BGM.MAIN_MENU);
        }
        else if (soundState.Equals(GameManager.SoundState.GAMEPLAYSOUND)) {
            PlayBGMSound(BGM.GAME_PLAY);
        }
    }

    #endregion

    #region AUDIO PLAYERS

    /// <summary>
    /// The music source loops whatever clip it is given; a null clip, as mapped for NONE, falls to
    /// Stop so the music goes silent.
    /// </summary>
    public void PlayBGMSound(BGM sound) {

        AudioClip audioClip = GetBGMSound(sound);
        bgmAudioSource.clip = audioClip;
        bgmAudioSource.loop = true;
        if (bgmAudioSource.clip)
            bgmAudioSource.Play();
        else
            bgmAudioSource.Stop();
    }

    /// <summary>
    /// Player, NPC and game sounds all share the one sfx source, and PlayOneShot lets them overlap,
    /// so muting that source silences all of them together.
    /// </summary>
    public void PlayPlayerSound(PlayerSound sound) {
        AudioClip audioClip = GetPlayerSound(sound);
        sfxAudioSource.PlayOneShot(audioClip);
    }

    public void PlayNPCSound(NPCSound sound) {
        AudioClip audioClip = GetNPCSound(sound);
        sfxAudioSource.PlayOneShot(audioClip);
    }

    /// <summary>
    /// Uses its own source, so an ambient loop such as rain runs alongside the music.
    /// EnvironmentSound.NONE maps to null and stops it.
    /// </summary>
    public void PlayEnvironmentSound(EnvironmentSound sound) {
        AudioClip audioClip = GetEnvironmentSound(sound);
        envAudioSource.clip = audioClip;
        envAudioSource.loop = true;
        if (envAudioSource.clip)
            envAudioSource.Play();
        else
            envAudioSource.Stop();
    }

    public void PlayGameSound(GameSound sound) {
        AudioClip audioClip = GetGameSound(sound);
        sfxAudioSource.PlayOneShot(audioClip);
    }

    #endregion

    #region AUDIO GETTERS

    /// <summary>
    /// The getters index the dictionaries directly rather than calling TryGetValue, so an
    /// unregistered key throws instead of returning null.
    /// </summary>
    private AudioClip GetBGMSound(BGM requiredBGMSound) {
        return bgmSounds[requiredBGMSound];
    }

    private AudioClip GetPlayerSound(PlayerSound requiredPlayerSound) {
        return playerSounds[requiredPlayerSound];
    }

    private AudioClip GetNPCSound(NPCSound requiredNPCSound) {
        return npcSounds[requiredNPCSound];
    }

    private AudioClip GetEnvironmentSound(EnvironmentSound requiredEnvironmentSound) {
        return envSounds[requiredEnvironmentSound];
    }

    private AudioClip GetFollySound(FollySound requiredFollySound) {
        return follySounds[requiredFollySound];
    }

    private AudioClip GetGameSound(GameSound requiredGameSound) {
        return gameSounds[requiredGameSound];
    }

    #endregion

    #region AUDIO MANAGEMENT

    /// <summary>
    /// Mute only sets a flag on the sources, so clips keep advancing silently; UnMuteAudio resumes
    /// them at their current position, not from the start.
    /// </summary>
    public void MuteAudio() {
        MuteSFX();
        MuteBGM();
    }

    public void UnMuteAudio() {
        UnMuteSFX();
        UnMuteBGM();
    }

    /// <summary>
    /// The ambient source is grouped with effects here, so turning effects off also silences
    /// environment loops while music keeps playing.
    /// </summary>
    public void MuteSFX() {
        sfxAudioSource.mute = true;
        envAudioSource.mute = true;
    }

    public void MuteBGM() {
        bgmAudioSource.mute = true;
    }

    /// <summary>
    /// Mirrors MuteSFX and must change the same two sources, or ambience would stay muted after
    /// effects come back.
    /// </summary>
    public void UnMuteSFX() {
        sfxAudioSource.mute = false;
        envAudioSource.mute = false;
    }

    public void UnMuteBGM() {
        bgmAudioSource.mute = false;
    }

    #endregion
}
