/*
 * Binds a command method to a controller instance so it can be invoked later. It also holds the
 * command and appearance attributes and a map from type names to names.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace BelveTro.Common
{
    public class ControllerCommandInfo
    {
        IController _controller;
        System.Reflection.MethodInfo _method;
        private string _key = "";
        private string _category = "";
        private string _caption = "";
        /// <summary>
        /// Default with a null key, used until GetCustomCommands assigns the method's attribute.
        /// </summary>
        private ControllerCommandAttribute _attribute = new ControllerCommandAttribute();
        private ControllerCommandAppearanceAttribute _appAttribute = new ControllerCommandAppearanceAttribute();

        private Dictionary<string, string> _signature;
        public ControllerCommandInfo()
        {
        }
        public ControllerCommandInfo(ControllerCommandAttribute  Attribute)
        {
            _attribute = Attribute;
        }

        public object Activate()
        {
            return Activate(new Object[] { });
        }
        /// <summary>
        /// Any failure, including one thrown inside the command, first releases this user's,
        /// application's and session's locks through DataLocks.UnLockAll and is then rethrown.
        /// Invoke wraps exceptions from the method in TargetInvocationException.
        /// </summary>
        public object Activate(object[] parametri)
        {
            try
            {
                return _method.Invoke(_controller, parametri);
            }
            catch
            {
                DataLocks.UnLockAll();
                throw;
            }
        }
        public void SetCommand(IController Controller, MethodInfo Method)
        {
            _controller = Controller;
            _method = Method;

            _signature = new Dictionary<string, string>();
            // Keys are type full names, so bool Edit(int ObjectID) gives {"System.Boolean":
            // "Edit", "System.Int32": "ObjectID"}. Two parameters of the same type, or one
            // matching the return type, make Add throw.
            _signature.Add(_method.ReturnType.FullName, _method.Name);
            foreach (ParameterInfo pi in Method.GetParameters())
            {
                _signature.Add(pi.ParameterType.FullName, pi.Name);
            }
        }
        public ControllerCommandAttribute Command
        {
            get { return _attribute; }
            set { _attribute = value; }
        }
        public ControllerCommandAppearanceAttribute CommandAppearance
        {
            get { return _appAttribute; }
            set { _appAttribute = value; }
        }
        public Dictionary<string, string> Signature
        {
            get { return _signature; }
        }
    }
}
