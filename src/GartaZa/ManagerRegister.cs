/*
 * Adds the game-level managers to ManagerOfManager in a fixed order, and RegisterData then fills
 * them with scenes, module models, UI types, message and UI controllers, UI binders and resident
 * UI packages. Its doc comments ask for Register to run last among manager registrations and
 * RegisterData afterwards.
 */
namespace GartaZa
{
	/// <summary>
	/// AppApplication的所有Manager的注册
	/// </summary>
	public static class ManagerRegister
	{
		/// <summary>
		/// 注册所有游戏的Manager
		/// 要放最后注册
		/// </summary>
		public static void Register()
		{
			ManagerOfManager mom = ManagerOfManager.Instance;

			mom.AddManager(ModuleManager.Instance);
			mom.AddManager(DateTimeManager.Instance);
			mom.AddManager(GameIManager.Instance);

			mom.AddManager(SceneManager.Instance);
			// 场景切换Manager
			mom.AddManager(SceneSwitchManager.Instance);

			mom.AddManager(TimerIManager.Instance);
		}

		/// <summary>
		/// 游戏配置文件的注册
		/// 要放在后面
		/// </summary>
		public static void RegisterData()
		{
			// 场景注册
			SceneManagerRegister.AutoRegisterScene();

			// 数据层注册
			ModuleManagerRegister.AutoRegisterModel();
			// UIType注册
			ModuleManagerRegister.AutoRegisterUIType();
			// 消息处理注册
			ModuleManagerRegister.AutoRegisterCtrl();
			// UICtrl注册
			ModuleManagerRegister.AutoRegisterUICtrl();

			// UIBinder注册
			UIManagerRegister.AutoRegisterBinder();
			// UI常驻包注册
			UIManagerRegister.AutoRegisterCommonPackages();
		}
	}
}
