// Stand-in for FairyGUI's Transition: a component's named animation. It animates nothing; a Play
// ends after the description's duration (times the number of rounds, scaled by timeScale) in the
// engine's frames and then calls its completion callback.
namespace FairyGUI
{
    public class Transition
    {
        private readonly GComponent _owner;
        private readonly float _duration;
        private bool _playing;
        private int _totalTimes;
        private float _delay;
        private float _elapsed;
        private float _timeScale = 1;
        private PlayCompleteCallback _onComplete;

        internal Transition(GComponent owner, float duration)
        {
            _owner = owner;
            _duration = duration < 0 ? 0 : duration;
        }

        public bool playing
        {
            get { return _playing; }
        }

        // Speeds up (above 1) or slows down the play, also while it runs.
        public float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        public void Play()
        {
            Play(1, 0, null);
        }

        public void Play(PlayCompleteCallback onComplete)
        {
            Play(1, 0, onComplete);
        }

        // times: the number of rounds, -1 for endless; delay: seconds before the first round. A
        // play still running is stopped first and its completion callback called.
        public void Play(int times, float delay = 0, PlayCompleteCallback onComplete = null)
        {
            Stop(true);
            _totalTimes = times;
            _delay = delay;
            _elapsed = 0;
            _onComplete = onComplete;
            _playing = true;
            FairyGUIEngine.AddTransition(this);
        }

        // Replaces the completion callback of the current play.
        public void SetCompleteEvent(PlayCompleteCallback onComplete)
        {
            _onComplete = onComplete;
        }

        public void Stop()
        {
            Stop(false);
        }

        // Ends the play; with processCallback, its completion callback is called.
        internal void Stop(bool processCallback)
        {
            if (!_playing)
            {
                return;
            }
            _playing = false;
            PlayCompleteCallback callback = _onComplete;
            _onComplete = null;
            if (processCallback && callback != null)
            {
                callback();
            }
        }

        internal void Tick(float deltaTime)
        {
            if (_owner.isDisposed)
            {
                Stop(false);
                return;
            }
            _elapsed += deltaTime * _timeScale;
            while (_playing && _elapsed - _delay >= _duration)
            {
                if (_totalTimes > 0)
                {
                    _totalTimes--;
                }
                if (_totalTimes == 0)
                {
                    Stop(true);
                    return;
                }
                if (_duration <= 0)
                {
                    // An endless play of no length never ends.
                    _elapsed = _delay;
                    return;
                }
                _elapsed -= _duration;
            }
        }
    }
}
