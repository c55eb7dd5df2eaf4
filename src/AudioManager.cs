/*
 * Plays background music and one-shot effects through one AudioSource, using enum-to-clip maps set
 * in the Inspector. Awake publishes the component as Instance, so the static PlayBGM and PlayClip
 * do nothing until it has run. Start then ties music playback to the bgmState of StateModel.
 */
using RotaryHeart.Lib.SerializableDictionary;
using System;
using UnityEngine;

public class AudioManager : GameBehaviour
{
    public enum BGM
    {
        Normal,
        Charm,
    }
    public enum Clip
    {
        暴击,
        下架,
        上架,
        箱子出现,
        开箱子,
        开门,
        垃圾桶,
        时光机,
        合成,
        抽奖,
        引导结束, 
        玩家升级, 
        获得Buff, 
        获得物品,
        获得钻石,
        获得金币,
        会员界面,
        垃圾桶打开,
        按钮,
        切页,
        点击客人,
    }
    [Serializable]
    public class BGMAssets : SerializableDictionaryBase<BGM, AudioClip> { }
    [Serializable]
    public class ClipAssets : SerializableDictionaryBase<Clip, AudioClip> { }
    public float bgmVolume = 1f;
    public float clipVolume = 1f;
    public AudioSource m_audio;

    public BGMAssets bgms;
    public ClipAssets clips;

    public static AudioManager Instance;
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    protected override void Start()
    {
        base.Start();
        GetModel<StateModel>().bgmState.OnValueChange += BgmState_OnValueChange;
    }

    /// <summary>
    /// Reacts to a change of bgmState. A true second argument plays the source's current clip and
    /// false stops it; the first argument is not read.
    /// </summary>
    private void BgmState_OnValueChange(bool arg1, bool arg2)
    {
        if (arg2)
        {
            m_audio.Play();
        }
        else
        {
            m_audio.Stop();
        }
    }

    /// <summary>
    /// Does nothing for a clip type missing from the map or while clipState is off. PlayOneShot
    /// overlaps the music instead of replacing it, and its scale multiplies the source volume, so
    /// bgmVolume 0.5 with clipVolume 1 plays effects at 0.5.
    /// </summary>
    public static void PlayClip(Clip clipType)
    {
        if (!Instance)
            return;

        if (Instance.clips.ContainsKey(clipType) && Instance.GetModel<StateModel>().clipState)
        {
            var clip = Instance.clips[clipType];
            Instance.m_audio.PlayOneShot(clip, Instance.clipVolume);
        }
    }

    public static void PlayBGM(BGM type)
    {
        if (!Instance)
            return;
        if (Instance.bgms.ContainsKey(type))
        {
            var clip = Instance.bgms[type];
            // The track is stored even while bgmState is off, so BgmState_OnValueChange can start
            // it later.
            Instance.m_audio.clip = clip;
            Instance.m_audio.volume = Instance.bgmVolume;
            if (Instance.GetModel<StateModel>().bgmState)
            {
                Instance.m_audio.Play();
            }
            
        }
    }
}
