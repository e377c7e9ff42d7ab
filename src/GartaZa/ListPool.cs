using UnityEngine.UI;
namespace GartaZa
{
	using System.Collections.Generic;

	/// <summary>
	/// List简单的对象池
	/// </summary>
	public static class ListPool<T>
	{
		static void Clear(List<T> l)
		{
			l.Clear();
		}
		/// <summary>
		/// 获取list
		/// </summary>
		/// <returns></returns>
		public static List<T> Get()
		{
			return s_ListPool.Get();
		}
		/// <summary>
		/// 置入池中
		/// </summary>
		/// <param name="toRelease"></param>
		public static void Release(List<T> toRelease)
		{
			s_ListPool.Release(toRelease);
		}
		/// <summary>
		/// Lists are emptied by Clear when released, so a caller must stop using a list after
		/// handing it to Release.
		/// </summary>
		private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, Clear);
	}
}
