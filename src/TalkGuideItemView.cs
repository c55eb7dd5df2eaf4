/*
 * Guide step that shows its text in the guide dialog and stops once the player dismisses the
 * dialog.
 */
using UnityEngine;

public class TalkGuideItemView : GuideItem
{
    [TextArea]
    public string talkText;

    public override void PlayAnim()
    {
        base.PlayAnim();
        guideView.SetTalk(talkText, Stop);
    }
}
