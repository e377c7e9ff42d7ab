/*
 * A game-level singleton that passes main-scene setup and entry on to SceneManager, and ties its
 * listener hooks into the base Init and Dispose lifecycle.
 */
namespace GartaZa
{
    public sealed class GameIManager : BaseInterfaceManager<GameIManager>
    {
        public void InitialMain()
        {
            SceneManager.Instance.InitialMain(null);
        }

        public void EnterMain()
        {
            // Index 0 is the value MainScene reports as its SceneIdx.
            SceneManager.Instance.SwitchScene(0, null);
        }

        private void AddListener()
        {

        }

        private void RemoveListener()
        {

        }

        public override void Init()
        {
            base.Init();
            AddListener();
        }

        public override void Dispose()
        {
            base.Dispose();
            RemoveListener();
        }

        float pauseCacheTimeScale = 1;
    }
}
