/*
 * Builds level labels as Lv. followed by the number, so 12 gives Lv.12, and writes the application
 * version into a text; SetLevelText skips a missing Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextConfig : BaseScriptConfig<TextConfig>
{

    public void SetLevelText(Text text, int level)
    {
        if (text)
        {
            text.text = GetLevelString(level);
        }
    }

    public string GetLevelString(int level)
    {
        return "Lv." + level;
    }

    public void SetVersionText(Text text)
    {
        text.text = "Version:" + Application.version;
    }


}
