/*
 * Runs dealMethod again and again on a fixed delay as elapsed time is fed in through PassTime; a
 * RepeatCount of -1 repeats forever, and 0 marks completion.
 */
namespace GartaZa
{
    public class AsyncDealData
    {
        private float _currentTime;
        public float DelayTime = 1;
        public int RepeatCount = 1;

        public bool IsComplete => RepeatCount == 0;

        public void PassTime(float time)
        {
            // Leftover time carries over, but one call runs at most once: with DelayTime 1,
            // PassTime(2.5) runs once and keeps 1.5.
            _currentTime += time;
            if (_currentTime >= DelayTime)
            {
                _currentTime -= DelayTime;
                Run();
            }
        }

        private void Run()
        {
            if (RepeatCount == -1)
            {
                dealMethod?.Invoke();
                return;
            }

            if (RepeatCount > 0)
            {
                dealMethod?.Invoke();
                RepeatCount--;
            }
        }

        public DealMethod dealMethod;

        public delegate void DealMethod();
    }
}
