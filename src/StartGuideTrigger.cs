/// <summary>
/// Plays the opening guide at Start only when GameModel reports that no data was loaded, and plays
/// a closing clip when the guide ends.
/// </summary>
public class StartGuideTrigger : GuideTrigger
{
    protected override void Start()
    {
        base.Start();
        if (GetModel<GameModel>().isLoadData)
        {
            return;
        }
        Play();
    }

    protected override void OnGuideEnd()
    {
        base.OnGuideEnd();
        AudioManager.PlayClip(AudioManager.Clip.引导结束);
    }
}
