/*
 * Awake adds three AudioSources: a looping one for background music, a one-shot one for effects,
 * and a looping one for UI loops. Instance methods build a clip name and pass it to PlayBgm or
 * Play. The static helpers reach the sources through instance and do nothing until Awake has run.
 * Every start checks m_On, so while it is false nothing begins. When uiMusic is set, menu music
 * and role sounds are handed to it instead.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Music and sounds of the game (one singleton under two names, self and instance), on its own
/// audio sources, with clips from Resources "Audios/&lt;name&gt;". The music switch is saved: while it
/// is off no music or sound starts.
/// </summary>
public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Both fields point to the same object; a later MusicManager's Awake overwrites them.
    /// </summary>
    public static MusicManager self;
    public static MusicManager instance;
    /// <summary>
    /// Stored through PlayerUtils as 1 for on and 0 for off.
    /// </summary>
    const string c_MusicKey = "MusicOn";

    /// <summary>Whether the menu keeps the music as saved (false: the menu switches it at its start).</summary>
    public bool isShowMusic = true;
    public UIMusicManager uiMusic { get; set; }

    /// <summary>
    /// Background music, one-shot effects and the UI loop, in that order of creation.
    /// </summary>
    AudioSource m_Bgm, m_Sound, m_Loop;
    /// <summary>
    /// Holds true only until Awake reads the saved switch.
    /// </summary>
    bool m_On = true;

    public bool IsMusicOn { get { return m_On; } }
    public bool isMusic { get { return m_On; } }

    void Awake()
    {
        self = instance = this;
        // The default of 1 means music is on when nothing has been saved yet.
        m_On = PlayerUtils.GetInt(c_MusicKey, 1) == 1;
        m_Bgm = NewSource(true);
        m_Sound = NewSource(false);
        m_Loop = NewSource(true);
    }

    AudioSource NewSource(bool loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        // Turning off playOnAwake keeps each new source silent until a method here starts it.
        source.playOnAwake = false;
        source.loop = loop;
        return source;
    }

    static AudioClip Clip(string name)
    {
        // Every clip name becomes a path under Resources/Audios; for example "Coin" loads
        // Audios/Coin.
        return Resources.Load<AudioClip>("Audios/" + name);
    }

    /// <summary>Switches music and sound on or off, and keeps the choice.</summary>
    public void Toogle()
    {
        m_On = !m_On;
        PlayerUtils.Save(c_MusicKey, m_On ? 1 : 0);
        // Switching off silences all three sources at once.
        if (!m_On)
        {
            m_Bgm.Stop();
            m_Sound.Stop();
            m_Loop.Stop();
        }
        else if (m_Bgm.clip != null)
        {
            // Only the background source resumes, and from its start, because Stop reset it; the
            // UI loop stays silent until it is asked for again.
            m_Bgm.Play();
        }
    }

    void PlayBgm(string name)
    {
        // The clip is assigned even while the switch is off, so a later Toogle can start it.
        m_Bgm.clip = Clip(name);
        // The volume is reset to full, which undoes TurnVolumeDown or ChangeValume.
        m_Bgm.volume = 1f;
        if (m_On) m_Bgm.Play();
    }

    void Play(string name)
    {
        // While the switch is off the sound is dropped, not queued.
        if (m_On) m_Sound.PlayOneShot(Clip(name));
    }

    public static void PlayOneShotUI(string name, bool stopBefore = false, int delay = 0)
    {
        // Goes to the shared effect source.
        if (instance != null) PlayOneShot(instance.m_Sound, name, stopBefore, delay);
    }

    /// <summary>A sound on the given source, after the previous one is stopped if asked, delay seconds later.</summary>
    public static void PlayOneShot(AudioSource source, string name, bool stopBefore = false, int delay = 0)
    {
        if (instance == null || !instance.m_On || source == null) return;
        if (stopBefore) source.Stop();
        // delay is in whole seconds; the wait runs as a coroutine on the singleton's object.
        if (delay > 0) instance.StartCoroutine(PlayLater(source, name, delay));
        else source.PlayOneShot(Clip(name));
    }

    static IEnumerator PlayLater(AudioSource source, string name, int delay)
    {
        yield return new WaitForSeconds(delay);
        // The switch is checked again after the wait, so turning music off meanwhile cancels the
        // sound. stopBefore has already acted when the call was made.
        if (instance.m_On) source.PlayOneShot(Clip(name));
    }

    public static void PlayLoopMusicUI(string name, bool stopBefore = false, int delay = 0)
    {
        // stopBefore and delay are not used here; the new clip simply replaces the loop source's
        // clip and restarts it.
        if (instance == null || !instance.m_On) return;
        instance.m_Loop.clip = Clip(name);
        instance.m_Loop.Play();
    }

    public static void StopLoopMusicUIAudioSource()
    {
        if (instance != null) instance.m_Loop.Stop();
    }

    public void PlayMenuBGM()
    {
        // If uiMusic is set it plays the menu music itself, and this source is left untouched.
        if (uiMusic != null) uiMusic.PlayMenuBGM();
        else PlayBgm("MenuBGM");
    }

    public void PlayBackgroundMusic() { PlayBgm("BackgroundMusic"); }
    public void PlayWorldCupBackMusic() { PlayBgm("WorldCupBGM"); }
    public void PlayShulinBGM() { PlayBgm("ShulinBGM"); }
    /// <summary>
    /// The role index is appended to the name; for example 3 plays RoleMusic3.
    /// </summary>
    public void PlayRoleMusic(int roleIndex) { PlayBgm("RoleMusic" + roleIndex); }
    public void StopBGM() { m_Bgm.Stop(); }
    /// <summary>
    /// Pausing keeps the playback position for ContinueBackMusic, whereas StopBGM does not;
    /// PauseBackMusic does the same as this method.
    /// </summary>
    public void PauseBGM() { m_Bgm.Pause(); }
    public void PauseBackMusic() { m_Bgm.Pause(); }
    /// <summary>
    /// Does nothing while the switch is off, so paused music stays paused.
    /// </summary>
    public void ContinueBackMusic() { if (m_On) m_Bgm.UnPause(); }
    /// <summary>
    /// This volume holds only until the next PlayBgm resets it to 1.
    /// </summary>
    public void ChangeValume(float volume) { m_Bgm.volume = volume; }
    public void TurnVolumeDown() { m_Bgm.volume = 0.3f; }
    public void TurnVolumeOn() { m_Bgm.volume = 1f; }
    public void StopUIMusic() { m_Loop.Stop(); }
    public void StopUIAudio() { m_Sound.Stop(); }
    /// <summary>
    /// Goes through the static helper, so it acts on instance rather than on this object.
    /// </summary>
    public void PlayChristmasSound() { PlayLoopMusicUI("Christmas"); }
    public void StopChrismasSound() { m_Loop.Stop(); }

    public void PlayerRoleSound(int roleId)
    {
        // The switch is checked before anything is delegated to uiMusic, too.
        if (!m_On) return;
        if (uiMusic != null) uiMusic.PlayerRoleSound(roleId);
        else Play("role" + (roleId >= 100 ? roleId - 100 : roleId));
    }

    public void PlayButtonClick() { Play("ButtonClick"); }
    /// <summary>
    /// Same clip as PlayButtonClick.
    /// </summary>
    public void PlayBtnClick() { Play("ButtonClick"); }
    public void PlayChangePage() { Play("ChangePage"); }
    public void PlayOpenCard() { Play("OpenCard"); }
    public void PlayVIPsound(int level) { Play("vip" + level); }
    public void PlayEquipmentSelect(int index) { Play("EquipmentSelect" + index); }
    public void PlayEquipmentUpgrade(int index) { Play("EquipmentUpgrade" + index); }
    public void PlaySkillUpgrade(int skillId) { Play("SkillUpgrade" + skillId); }
    public void PlayShoesTipMusic(int index) { Play("ShoesTip" + index); }
    public void PlaySpeak(int soundID) { Play("Speak" + soundID); }
    public void PlayHurt() { Play("Hurt"); }
    /// <summary>
    /// The dead flag picks BeastDie; otherwise BeastHurt plays.
    /// </summary>
    public void PlayHurtSound(bool dead) { Play(dead ? "BeastDie" : "BeastHurt"); }
    public void PlayKnifeSound() { Play("Knife"); }
    public void PlayCoinChange() { Play("CoinChange"); }
    public void PlayCoin() { Play("Coin"); }
    public void playGotJewel() { Play("GotJewel"); }
    public void PlayUltraManGif() { Play("UltraManGift"); }
    public void PlayWeaponGif() { Play("WeaponGift"); }
    public void PlayEquipGif() { Play("EquipGift"); }
    public void PlayPetGif() { Play("PetGift"); }
    public void PlayNewPlayerGif() { Play("NewPlayerGift"); }
    public void PlayGiftBag() { Play("GiftBag"); }
    public void PlayPackageRole() { Play("PackageRole"); }
    public void PlayPackageWing() { Play("PackageWing"); }
    public void PlayStartShootBall() { Play("StartShootBall"); }
    public void PlayShootInDoor() { Play("ShootInDoor"); }
    public void PlayLoseTheBall() { Play("LoseTheBall"); }
    public void PlayKickball() { Play("Kickball"); }
    public void PlayFIFASound() { Play("FIFA"); }
    public void PlaySprintMusic() { Play("Sprint"); }
    public void PlayGetFertilize() { Play("GetFertilize"); }
    public void PlayGetSnowMan() { Play("GetSnowMan"); }
    public void PlayMushroomMusic() { Play("Mushroom"); }
    public void PlayGetWater() { Play("GetWater"); }
    public void PlayShootGuid() { Play("ShootGuide"); }
    public void PlayMissileGuid() { Play("MissileGuide"); }
    public void PlaySuperBombGuid() { Play("SuperBombGuide"); }
    public void PlayWin() { Play("Win"); }
    public void PlayDanChou() { Play("DanChou"); }
    public void PlayTenChou() { Play("TenChou"); }
    public void PlayStarReward() { Play("StarReward"); }
    public void PlayKillCountChange() { Play("KillCountChange"); }
    public void PlayLevelChestSound() { Play("LevelChest"); }
    public void PlayOpenDoor() { Play("OpenDoor"); }
    public void PlayShift() { Play("Shift"); }
    public void PlayFly() { Play("Fly"); }
    public void PlayGunShoot() { Play("GunShoot"); }
    public void PlayMonkeySound() { Play("Monkey"); }
    public void PlayRopeFlap() { Play("RopeFlap"); }
    public void PlayKuaiPao() { Play("KuaiPao"); }
    public void PlayJump(bool isBear) { Play(isBear ? "BearJump" : "Jump"); }
    public void PlayerRoleHurt(bool isBear) { Play(isBear ? "BearHurt" : "Hurt"); }
    /// <summary>
    /// The DeadMode value is appended by its member name, so a bear with mode M loads BearDeadM.
    /// </summary>
    public void PlayDead(DeadMode deadMode, bool isBear) { Play((isBear ? "BearDead" : "Dead") + deadMode); }
    public void PKLoading1() { Play("PKLoading1"); }
    public void PKLoading2() { Play("PKLoading2"); }
    public void PKLoading3() { Play("PKLoading3"); }
    public void PKFighting() { Play("PKFighting"); }
    public void PKTimeEnd() { Play("PKTimeEnd"); }
    public void PKend() { Play("PKEnd"); }
    public void PKWinner() { Play("PKWinner"); }
    public void PKLose() { Play("PKLose"); }
    public void PKWin() { Play("PKWin"); }
    public void PKfail() { Play("PKFail"); }
    public void PKStar() { Play("PKStar"); }
}
