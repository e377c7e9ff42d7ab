namespace GartaZa
{
    /// <summary>
    /// 场景切换管理器
    /// A switch leaves the current scene, enters the new scene and ends in its
    /// OnSwitchSceneComplete.
    /// </summary>
    public sealed class SceneSwitchManager : BaseInterfaceManager<SceneSwitchManager>
    {
        public void Switch(BaseScene prevScene, BaseScene nextScene, object param = null)
        {
            if (prevScene != null)
            {
                prevScene.Leave();
            }

            nextScene.Enter();
            nextScene.SwitchSceneComplete(param);
        }
    }
}
