/*
 * Creates one instance per subclass T on first read of Instance, under a lock kept per T.
 * OnSingletonInit runs on every read, not only the first. Dispose clears the cached instance, so
 * the next read builds a new T.
 */
namespace GartaZa
{
	using System;

	/// <summary>
	/// 单例基类，只能通过Instance或者反射构造出来。可重载构造函数
	/// 继承方法：public class A : Singleton&lt;A&gt; { };
	/// 注意：子类必须要有无参的构造函数，且建议定义为protected
	/// </summary>
	public class Singleton<T> : ISingleton, IDisposable where T : Singleton<T>, new()
	{
		private static T mInstance;

		public static T Instance
		{
			get
			{
				lock (LockObject)
				{
					if (null == mInstance)
						mInstance = new T();
					((Singleton<T>)mInstance).OnSingletonInit();
					return mInstance;
				}
			}
		}

		public virtual void Dispose()
		{
			mInstance = default(T);
		}

		public void OnSingletonInit()
		{
		}

		private static readonly object LockObject = new object();
	}
}
