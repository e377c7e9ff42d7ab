using UnityEngine;

namespace FlyingWormConsole3
{
	public class ConsoleProRemoteServer : MonoBehaviour
	{
		/// <summary>
		/// The port on which the Console Pro Remote Server should listen.
		/// </summary>
		#pragma warning disable CS0414 // Field is assigned but never used
		public int port = 51000;
		#pragma warning restore CS0414 // Field is assigned but never used

		public bool useNATPunch = false;

		/// <summary>
		/// Called once per instance on wake; it only logs this notice and never opens the port
		/// below.
		/// </summary>
		public void Awake()
		{
			Debug.Log("Console Pro Remote Server is disabled in release mode, please use a Development build or define DEBUG to use it");
		}
	}
}
