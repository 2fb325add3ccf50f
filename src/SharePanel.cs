using UnityEngine;

/// <summary>
/// Offers to share the run's recording once the level ends.
/// </summary>
public class SharePanel : MonoBehaviour
{
    public void OpenPanel()
    {
        gameObject.SetActive(true);
        RecordingController.rc.StopRecording();
    }

    public void Share()
    {
        RecordingController.rc.ShareRecording();
        gameObject.SetActive(false);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
