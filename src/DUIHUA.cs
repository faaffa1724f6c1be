using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// Dialogue clip behaviour made by NewPlayableAsset: shows dialogStr in the dialog Text when the clip
/// starts, and pauses the director when IsStopped, so that the dialogue waits.
/// </summary>
public class DUIHUA : PlayableBehaviour
{
    public ExposedReference<Text> dialog;
    public string dialogStr;
    public bool IsStopped;
    public PlayableDirector pd;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        dialog.Resolve(playable.GetGraph().GetResolver()).text = dialogStr;
        if (IsStopped)
        {
            pd.Pause();
        }
    }
}
