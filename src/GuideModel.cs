/*
 * Keeps a saved list of finished guide names, with no duplicates, plus an unsaved IsGuiding flag.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

[Serializable]
public class GuideModel : Model
{
    /// <summary>
    /// Used as a set: FinishGuide skips names already present.
    /// </summary>
    [Serialize("finished", false)]
    private List<string> finished = new List<string>();
    /// <summary>
    /// Has no Serialize attribute, so it is not stored with the saved guide list.
    /// </summary>
    public bool IsGuiding { set; get; }
    public GuideModel() : base()
    {

    }
    public GuideModel(SerializationInfo info, StreamingContext context) : base(info, context)
    {

    }
    public void FinishGuide(string guideName)
    {
        if (!finished.Contains(guideName))
        {
            finished.Add(guideName);
        }
    }

    public bool IsFinished(string name)
    {
        return finished.Contains(name);
    }
}
