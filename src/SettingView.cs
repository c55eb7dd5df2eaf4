/*
 * Settings panel that binds the sound and music toggles to StateModel's clipState and bgmState,
 * reloading them from the model on each enable. The feedback button opens URL through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : View
{
    public Toggle sound;
    public Toggle music;
    public Text version;
    public Button feedback;
    public Button connect;
    public string URL;

    protected override void Awake()
    {
        base.Awake();

        // The listeners are added once in Awake, so they stay attached across enables.
        sound.onValueChanged.AddListener(SetSound);
        music.onValueChanged.AddListener(SetMusic);
        feedback.onClick.AddListener(FeedBack);
        connect.onClick.AddListener(Connect);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        BaseScriptConfig<TextConfig>.Instance.SetVersionText(version);
        // Assigning isOn fires onValueChanged when the value differs, which writes the same value
        // straight back to the model.
        sound.isOn = GetModel<StateModel>().clipState.Value;
        music.isOn = GetModel<StateModel>().bgmState.Value;
    }

    void FeedBack()
    {
        Application.OpenURL(URL);

    }
    void Connect()
    {

    }

    void SetSound(bool value)
    {
        GetModel<StateModel>().clipState.Value = value;
    }

    void SetMusic(bool value)
    {
        GetModel<StateModel>().bgmState.Value = value;

    }


}
