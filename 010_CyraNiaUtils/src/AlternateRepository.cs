/*
 * Keeps one shared object per type in a static dictionary. The first request for a type creates
 * and stores an instance, and later requests return that same instance. SetAlternateFor can put
 * any object in that slot, and later lookups then return it.
 */
using System;
using System.Collections.Generic;

namespace CyraNia.Utils
{
	public class AlternateRepository
	{
		private static readonly IDictionary<Type, object> windowRepository = new Dictionary<Type, object>();

		public static bool HasInstanceFor<T>()
		{
			return windowRepository.ContainsKey(typeof(T));
		}

		public static T GetInstanceFor<T>() where T : class
		{
			return GetInstanceForWindows<T, T>();
		}

		public static T GetInstanceFor<T, U>() where T : class where U : class, T
		{
			return GetInstanceForWindows<T, U>();
		}

		private static T GetInstanceForWindows<T, U>() where T : class where U : class, T
		{
			T result;
			// If an object stored through SetAlternateFor is not a T, the `as` cast returns null
			// instead of throwing.
			if (windowRepository.ContainsKey(typeof(T)))
				result = windowRepository[typeof(T)] as T;
			else
			{
				// U needs a public parameterless constructor. The new object is stored under T, so
				// GetInstanceFor<IConfigManager, ConfigManager> caches a ConfigManager under the
				// interface.
				result = (T)Activator.CreateInstance(typeof(U));
				windowRepository.Add(typeof(T), result);
			}
			return result;
		}

		public static void SetAlternateFor<T>(object alternate)
		{
			if (windowRepository.ContainsKey(typeof(T)))
				windowRepository[typeof(T)] = alternate;
			else
				windowRepository.Add(typeof(T), alternate);
		}
	}
}
