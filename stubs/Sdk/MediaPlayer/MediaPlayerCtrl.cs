// Stands in for the video player plugin's MediaPlayerCtrl (Easy Movie Texture): no video is decoded or shown;
// Play ends at once and OnEnd is raised on the player's next Update.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoEnd();

    public VideoEnd OnEnd;

    /// <summary>The clip given to Load.</summary>
    public string m_strFileName;

    private bool ended;

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
    }

    public void Play()
    {
        ended = true;
    }

    void Update()
    {
        if (ended)
        {
            ended = false;
            if (OnEnd != null)
            {
                OnEnd();
            }
        }
    }
}
