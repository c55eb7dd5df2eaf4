/*
 * A debug panel. The dropdown lists the names of ValueType. The button parses the text in the
 * input field and applies it to the chosen entry. Depending on the entry, it adds money, sets
 * diamonds, sets GameModel.DebugSpeed, sets Time.timeScale, sets the level, or queues a new idle
 * Element at the entered level.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugView : GameBehaviour
{
    public enum ValueType
    {
        金币,
        钻石,
        顾客刷新速度,
        时间倍数,
        等级,
        零食
    }

    public InputField inputField;
    public Dropdown dropdown;
    public Button button;

    protected override void Start()
    {
        base.Start();
        // The options are rebuilt from Enum.GetNames, so each dropdown index matches the enum
        // value the switch casts it to.
        dropdown.options.Clear();
        foreach (var name in Enum.GetNames(typeof(ValueType)))
            dropdown.options.Add(new Dropdown.OptionData(name));
        // The second entry is selected when the panel opens.
        dropdown.value = (int) ValueType.钻石;
        button.onClick.AddListener(() =>
        {
            // Parse throws FormatException for text that is not a number, so an invalid entry ends
            // the click before any value changes.
            switch ((ValueType) dropdown.value)
            {
                case ValueType.金币:
                    GetModel<StateModel>().AddMoney(double.Parse(inputField.text));
                    break;
                case ValueType.钻石:
                    GetModel<StateModel>().Diamond.Value = long.Parse(inputField.text);
                    break;
                case ValueType.顾客刷新速度:
                    GetModel<GameModel>().DebugSpeed = float.Parse(inputField.text);
                    break;
                case ValueType.时间倍数:
                    Time.timeScale = float.Parse(inputField.text);
                    break;
                case ValueType.等级:
                    GetModel<StateModel>().Level.Value = int.Parse(inputField.text);
                    break;
                case ValueType.零食:
                    GetModel<GameModel>().AddElementToQueue(new Element()
                    {
                        Level = int.Parse(inputField.text), state = Element.State.Idle
                    });
                    break;
            }
        });
        // The load is not additive, so it replaces the open scene after the listener has been
        // registered.
        SceneManager.LoadScene("Start");
    }
}
