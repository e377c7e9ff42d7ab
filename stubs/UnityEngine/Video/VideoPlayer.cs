// Stand-in for Unity's UnityEngine.Video.VideoPlayer and its enums: keeps its settings; Prepare
// completes on the next frame when the source can be found (a local file must exist), Play
// prepares it and Stop unprepares it. No picture is decoded.
using System;
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }

    public enum VideoRenderMode
    {
        CameraFarPlane = 0,
        RenderTexture = 2
    }

    public enum VideoAudioOutputMode
    {
        None = 0,
        Direct = 2
    }

    public sealed class VideoClip : Object
    {
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private bool m_Preparing;

        public event EventHandler prepareCompleted;

        public event ErrorEventHandler errorReceived;

        public VideoSource source { get; set; }

        public string url { get; set; }

        public VideoClip clip { get; set; }

        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;

        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;

        public RenderTexture targetTexture { get; set; }

        public bool isLooping { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPrepared { get; private set; }

        public double time { get; set; }

        public void Prepare()
        {
            if (isPrepared || m_Preparing)
            {
                return;
            }
            m_Preparing = true;
            EngineHost.Post(FinishPrepare);
        }

        public void Play()
        {
            Prepare();
        }

        // Nothing plays here, so there is nothing to pause.
        public void Pause()
        {
        }

        public void Stop()
        {
            isPrepared = false;
            m_Preparing = false;
            time = 0;
        }

        private void FinishPrepare()
        {
            if (!m_Preparing || this == null)
            {
                return;
            }
            m_Preparing = false;
            string problem = FindSourceProblem();
            if (problem != null)
            {
                errorReceived?.Invoke(this, problem);
                return;
            }
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        private string FindSourceProblem()
        {
            if (source == VideoSource.VideoClip)
            {
                return clip == null ? "No clip to play." : null;
            }
            if (string.IsNullOrEmpty(url))
            {
                return "No url to play.";
            }
            string path = url;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                // A url that is not a file counts as found with no request made, whereas Unity's
                // VideoPlayer fetches it and reports an error when it cannot.
                if (!uri.IsFile)
                {
                    return null;
                }
                path = uri.LocalPath;
            }
            return File.Exists(path) ? null : "Cannot read file.";
        }
    }
}
