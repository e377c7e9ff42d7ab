/*
 * Adds the app-level managers (camera, audio, UI, hall, effects, network) to ManagerOfManager in a
 * fixed order, and RegisterData then sets up the UI font. Its doc comments ask for Register to run
 * first and RegisterData later.
 */
namespace GartaZa
{
	/// <summary>
	/// AppApplication的所有Manager的注册
	/// </summary>
	public static class AppManagerRegister
	{
		/// <summary>
		/// 注册所有App的Manager
		/// 要放最先注册
		/// </summary>
		public static void Register()
		{
			ManagerOfManager mom = ManagerOfManager.Instance;

			mom.AddManager(CameraManager.Instance);
			mom.AddManager(AudioManager.Instance);
			mom.AddManager(UIManager.Instance);
			mom.AddManager(HallManager.Instance);
			mom.AddManager(FXManager.Instance);
			mom.AddManager(NetworkManager.Instance);
		}

		/// <summary>
		/// 服务器配置的注册
		/// 要放在后面
		/// </summary>
		public static void RegisterData()
		{
			RegisterFont();
		}

		private static void RegisterFont()
		{
			UIManager uiManager = UIManager.Instance;
			// The same font name goes to both calls: once as the UI default font and once as a
			// registered font.
			uiManager.RegisterDefaultFont("BalooBhaina-Regular");
			uiManager.RegisterFont("BalooBhaina-Regular");
		}
	}
}
