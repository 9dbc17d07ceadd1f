/*
 * Plays UI sound effects and one looping background track through AudioSources placed under the
 * main camera. Background music always reuses the single source from GetBGMSound. Sound effects go
 * through GetMusicIdle, which moves finished sources from MusicPlayIng back to MusicPlayIdle and
 * reuses them before it creates new ones. Clips load from Resources by joining PathBGM or
 * PathMusic with a clip name, and volumes are scaled by the GAMEDATA settings when a clip starts.
 */
using UnityEngine;
using System.Collections.Generic;
public static class Music {
    [System.NonSerialized]
    public static UnityEngine.Transform CameraTR;
    [System.NonSerialized]
    public static string Btn_BuyGold = "buy_gold";
    [System.NonSerialized]
    public static string Btn_OpenGun = "buy_opengun";
    [System.NonSerialized]
    public static string Btn_OpenBirdShop = "buy_openbirdshop";
    [System.NonSerialized]
    public static string Btn_OpenPlayer = "buy_openplayer";
    [System.NonSerialized]
    public static string Btn_GamePause = "buy_gamepause";
    [System.NonSerialized]
    public static string Btn_Click = "other_menu";
    [System.NonSerialized]
    public static string Btn_FuHuo = "buy_fuhuo";
    [System.NonSerialized]
    public static string Btn_StartFight = "buy_startfight";
    [System.NonSerialized]
    public static string PathBGM = "Music/Backgrounds/";
    [System.NonSerialized]
    public static string PathMusic = "Music/Sound/UI/";

    /// <summary>
    /// Created on first use by GetBGMSound and shared by every background call.
    /// </summary>
    [System.NonSerialized]
    public static UnityEngine.AudioSource BGMPlayIng;
    /// <summary>
    /// Sources that have finished playing and wait to be reused; GetMusicIdle moves them between
    /// this list and MusicPlayIng.
    /// </summary>
    [System.NonSerialized]
    public static List<UnityEngine.AudioSource> MusicPlayIdle = new List<UnityEngine.AudioSource>();
    [System.NonSerialized]
    public static List<UnityEngine.AudioSource> MusicPlayIng = new List<UnityEngine.AudioSource>();

    public static void Play_BtnClick() {
        PlayMusic(Btn_Click);
    }

    public static void Play_BuyGold() {
        PlayMusic(Btn_BuyGold);
    }

    public static void Play_FuHuo() {
        PlayMusic(Btn_FuHuo);
    }

    public static void Play_OpenGun() {
        PlayMusic(Btn_OpenGun);
    }

    public static void Play_OpenBirdShop() {
        PlayMusic(Btn_OpenBirdShop);
    }

    public static void Play_OpenPlayer() {
        PlayMusic(Btn_OpenPlayer);
    }

    public static void Play_GamePause() {
        PlayMusic(Btn_Click);
    }

    public static void Play_StartFight() {
        PlayMusic(Btn_StartFight);
    }

    private static UnityEngine.Transform GetCameraTR() {
        // Unity's overloaded equality makes a destroyed camera transform compare as null, so a new
        // main camera is picked up after a scene change.
        if (Music.CameraTR == null) {
            Music.CameraTR = Camera.main.transform;
        }
        return Music.CameraTR;
    }

    public static UnityEngine.AudioSource PlayBGM(string name, float value) {
        UnityEngine.AudioSource sound = null;
        // The caller's value multiplies the GAMEDATA background volume: 0.5 with a setting of 0.8
        // plays at 0.4.
        float v = value * GAMEDATA.GetBGMValue();
        sound = GetBGMSound();
        Play(GetPath(PathBGM, name), sound, v);
        // Loop is set after Play, and the one background source keeps looping until StopBGM or the
        // next PlayBGM.
        sound.loop = true;
        return sound;
    }

    public static void RefreshBGM() {
        GetBGMSound().Play();
    }

    public static void StopBGM() {
        GetBGMSound().Stop();
    }

    public static void SetBGMValue(float value) {
        // Sets the raw volume, without the GAMEDATA scaling that PlayBGM applies.
        GetBGMSound().volume = value;
    }

    public static UnityEngine.AudioSource PlayMusic(string name, float value) {
        UnityEngine.AudioSource sound = null;
        float v = value * GAMEDATA.GetMusicValue();
        sound = GetMusicIdle();
        Play(GetPath(PathMusic, name), sound, v);
        // Sound effects never loop, so each source stops on its own and GetMusicIdle can take it
        // back.
        sound.loop = false;
        return sound;
    }

    public static void SetMusicValue(float value) {
        // Only sources in MusicPlayIng change here; idle sources get their volume on their next
        // Play.
        for (int i = 0; i < MusicPlayIng.Count; i++)
            MusicPlayIng[i].volume = value;
    }

    public static System.Collections.IEnumerator SetMusicToIdle(UnityEngine.AudioSource sound, float yt) {
        yield return new WaitForSeconds(yt);
    }

    public static string GetPath(string path, string name) {
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(path, name);
    }

    public static UnityEngine.AudioClip Play(string path, UnityEngine.AudioSource sound, float value) {
        // Resources.Load returns null for a missing path, so the source gets no clip and plays
        // nothing.
        AudioClip audioClip = GetClip(path);
        sound.clip = audioClip;
        sound.volume = value;
        sound.Play();
        return audioClip;
    }

    public static UnityEngine.AudioSource PlayMusic(string name) {
        return PlayMusic(name, 1);
    }

    public static UnityEngine.AudioSource GetBGMSound() {
        if (BGMPlayIng == null) {
            BGMPlayIng = GetNewSource("BGM");
        }
        return BGMPlayIng;
    }

    /// <summary>
    /// Drops the sources destroyed with an earlier camera, moves at most one finished source from
    /// the playing list to the idle list, then reuses the first idle source or creates a new one.
    /// The returned source is always in the playing list.
    /// </summary>
    public static UnityEngine.AudioSource GetMusicIdle() {
        UnityEngine.AudioSource sound = null;
        int playingCount = default(int);
        MusicPlayIng.RemoveAll(s => s == null);
        MusicPlayIdle.RemoveAll(s => s == null);
        playingCount = MusicPlayIng.Count;
        if (playingCount != 0) {
            for (int i = 0
; i < playingCount
; i++) {
                if (!MusicPlayIng[i].isPlaying) {
                    sound = MusicPlayIng[i];
                    MusicPlayIng.Remove(sound);
                    MusicPlayIdle.Add(sound);
                    playingCount--;
                    break;
                }
            }
        }
        if (MusicPlayIdle.Count == 0) {
            sound = GetNewSource("Music");
        } else {
            // Takes the oldest idle source; a source that was just reclaimed goes to the end of
            // the list.
            sound = MusicPlayIdle[0];
            MusicPlayIdle.Remove(sound);
        }
        MusicPlayIng.Add(sound);
        return sound;
    }

    public static UnityEngine.AudioSource GetNewSource(string name) {
        // Each new source gets its own GameObject, returned by GTool.addChildNull for the camera
        // transform and named BGM or Music.
        GameObject eNullGO = GTool.addChildNull(GetCameraTR());
        eNullGO.name = name;
        return (AudioSource)eNullGO.AddComponent(typeof(AudioSource));
    }

    public static UnityEngine.AudioClip GetClip(string path) {
        return (AudioClip)Resources.Load(path, typeof(AudioClip));
    }

    public static void PlayAudioClip(UnityEngine.AudioClip c) {
    }

    public static void PlayUI(UnityEngine.AudioClip c, float MusicValue) {
    }
}
