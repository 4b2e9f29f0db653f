/*
 * Keeps a static registry of controllers by name. Names that are not registered return one shared
 * NullController instead of null. The dictionary and that fallback are each created on first use
 * under double-checked locking.
 */
using System.Collections.Generic;
using BelveTro.Common;

namespace BelveTro
{
	/// <summary>
	/// Summary description for Controllers.
	/// </summary>
	public class Controllers
	{
		private static IController _nullController;
		private static Dictionary<string, IController> _controllers;

		public static IController GetController(string ControllerName)
		{
			InitStorage();

			if (_controllers.ContainsKey(ControllerName))
			{
				return _controllers[ControllerName];
			}
		    return OneNullController();
		}

		private static IController OneNullController()
		{
			if (_nullController == null)
			{
				lock (typeof(NullController))
				{
					if (_nullController == null)
					{
						_nullController = new NullController();
					}
				}
			}
			return _nullController;
		}

		public static void AddController(string ControllerName, IController Controller)
		{
			InitStorage();

			// Dictionary.Add throws on a name that is already registered, so replacing a
			// controller needs RemoveController first.
			_controllers.Add(ControllerName, Controller);

		}

		private static void InitStorage()
		{
			if (_controllers == null)
			{
				// Only one thread should do this. 
				lock (typeof(IController))
				{
					if (_controllers == null)
					{
						_controllers = new Dictionary<string, IController>(10);
					}
				}
			}

		}

        /// <summary>
        /// Needs storage to exist, which only happens after a GetController or AddController call.
        /// </summary>
        public static void RemoveController(string controllerName)
        {
            _controllers.Remove(controllerName);
        }


	}
}
