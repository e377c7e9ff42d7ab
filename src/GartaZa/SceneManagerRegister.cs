namespace GartaZa
{
	/// <summary>
	/// 场景的管理器
	/// </summary>
	public static class SceneManagerRegister
	{		
		/// <summary>
		/// 场景注册
		/// </summary>
		public static void AutoRegisterScene()
		{
			SceneManager sceneManager = SceneManager.Instance;
			// MainScene is the only scene registered, so SceneManager can only switch to scenes
			// added here.
			sceneManager.AddScene(new MainScene());
		}
	}
}
