/*
 * A window with tabbed child panels, where each toggle under toggleRoot pairs by sibling index
 * with the panelRoot child at the same index. Awake hides every panel and joins the toggles in one
 * ToggleGroup. When a toggle turns on, it shows its panel, records it as current, logs analytics
 * and plays a sound. Start picks the first open child if none was chosen yet, and subclasses
 * override IsChildOpen to lock tabs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorrimex.Analysis;

public class UIPanel : UIWindow
{
    public int CurrentChildIndex { get; private set; }
    public Transform panelRoot;
    public Transform toggleRoot;
    protected List<Toggle> toggles = new List<Toggle>();
    protected List<Transform> panels = new List<Transform>();

    protected override void Awake()
    {
        base.Awake();
        // -1 means no child has been chosen yet. Start uses it to tell whether SetChildPanel
        // already ran, for example from UIManager.ShowView with a child name.
        CurrentChildIndex = -1;
        var toggleGroup = gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < panelRoot.childCount; i++)
        {
            var child = panelRoot.GetChild(i);
            panels.Add(child);
            child.gameObject.SetActive(false);
        }
        for (int i = 0; i < toggleRoot.childCount; i++)
        {
            var toggle = toggleRoot.GetChild(i).GetComponent<Toggle>();
            toggle.isOn = false;
            toggle.group = toggleGroup;
            toggles.Add(toggle);
            toggle.onValueChanged.AddListener((v) =>
            {
                // The index comes from the toggle's sibling position when the event fires, not
                // from the loop counter. A toggle beyond the panel count changes nothing.
                int index = toggle.transform.GetSiblingIndex();
                if (index < panels.Count)
                {
                    // When the ToggleGroup switches tabs, it turns the old toggle off, and that
                    // toggle fires with false and hides its panel.
                    panels[index].gameObject.SetActive(v);
                    if (v)
                    {
                        CurrentChildIndex = index;
                        AnalysisManager.Instance.Event("UI_Interview", "Type", gameObject.name + ":" + panels[index].name);
                        if (AudioManager.Instance)
                            AudioManager.PlayClip(AudioManager.Clip.切页);
                    }
                }
            });
        }
    }
    public GameObject GetPanel(string name)
    {
        var i = GetIndexByName(name);
        if (i >= 0)
        {
            return panels[i].gameObject;
        }
        return null;
    }
    protected virtual bool IsChildOpen(int index)
    {
        return true;
    }
    protected override void Start()
    {
        base.Start();
        if (CurrentChildIndex == -1)
            SetDefaultChild();
    }
    void SetDefaultChild()
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            if (IsChildOpen(i))
            {
                SetChildPanel(i);
                break;
            }
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateToggleState();
    }
    protected virtual void UpdateToggleState()
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            var open = IsChildOpen(i);
            // Locked tabs cannot be clicked and, if they carry GreySpriteToggle, are shown grey;
            // this check runs again each time the window is enabled.
            toggles[i].interactable = open;
            var greyToggle = toggles[i].GetComponent<GreySpriteToggle>();
            if (greyToggle)
                greyToggle.Value = !open;
        }
    }
    public int GetIndexByName(string name)
    {
        for (int i = 0; i < panels.Count; i++)
        {
            if (panels[i].gameObject.name == name)
                return i;
        }
        return -1;
    }

    public void SetChildPanel(string name)
    {
        SetChildPanel(GetIndexByName(name));
    }
    public void SetChildPanel(int id)
    {
        // Out-of-range or locked ids are ignored, including -1 from an unknown name. Setting a tab
        // that is already on does not fire onValueChanged, so the analytics event is logged here
        // instead.
        if (id >= 0 && id < toggles.Count && IsChildOpen(id))
        {
            if (!toggles[id].isOn)
                toggles[id].isOn = true;
            else
                AnalysisManager.Instance.Event("UI_Interview", "Type", gameObject.name + ":" + panels[id].name);
        }
    }
}
