/*
 * Base class for controllers. Every operation except Open is virtual and throws until a subclass
 * overrides it, so a derived controller implements only what it supports. It also discovers
 * command methods by reflection: GetCustomCommands scans the controller's public methods for
 * ControllerCommandAttribute and ControllerCommandAppearanceAttribute. It returns
 * ControllerCommandInfo objects bound to this controller, keyed by command key. Shared state lives
 * in protected fields that subclasses fill: host, tool names, owned forms, grid layout, current
 * object id and refresh flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using BelveTro.Common.Defaults;
using BelveTro.Common.UI;

namespace BelveTro.Common
{
    public abstract class ControllerBase : IController
    {
        /// <summary>
        /// Returned by BrowseName. Subclasses set it in their constructor, as NullController does.
        /// </summary>
        protected string _browseName = "";

        protected IHost _host = null;

        protected List<string> _tools = new List<string>();
        protected List<Form> _ownedForms = new List<Form>();
        protected IAsyncGridLayout _gridLayout = null;

        /// <summary>
        /// Stays -1 until a subclass stores a selected object id.
        /// </summary>
        protected int _currentObject = -1;
        protected bool _shouldRefresh = false;

        public ControllerBase()
        {
        }

        /// <summary>
        /// The base versions of Choose, Add, Edit, Delete, FormatGrid and the other virtual members
        /// below all throw. Calling one that a subclass did not override fails at run time, not at
        /// compile time.
        /// </summary>
        public virtual bool Choose(ref int ObjectID, DataSet Data, DefaultContainer Defaults)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool Add(out int ObjectID, DefaultContainer Defaults)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool Edit(int ObjectID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool Delete(int ObjectID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public abstract bool Open(int ObjectID);

        public string BrowseName
        {
            get { return _browseName; }
        }

        public IAsyncGridLayout GridLayout
        {
            get { return _gridLayout; }
        }

        public virtual void FormatGrid(FireDbGrid Grid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        [Obsolete("Koristiti samo za \"stari\" način uprvaljanja kontrolerom.")]
        public static List<ControllerCommandInfo> GetCommands(IController Controller)
        {
            Type type = Controller.GetType();
            List<ControllerCommandInfo> commandsFound = new List<ControllerCommandInfo>();
            // GetMethods returns public instance and static methods, inherited ones included.
            foreach (MethodInfo info in type.GetMethods())
            {
                Object[] atributi = info.GetCustomAttributes(typeof(ControllerCommandAttribute), false);
                if (atributi.Length > 0)
                {
                    ControllerCommandInfo cci = new ControllerCommandInfo();
                    ControllerCommandAttribute ca = atributi[0] as ControllerCommandAttribute;
                    cci.Command = ca;
                    cci.SetCommand(Controller, info);

                    commandsFound.Add(cci);
                }
            }
            return commandsFound;
        }
        public static Dictionary<string, ControllerCommandInfo> GetCustomCommands(ControllerBase Controller)
        {
            if (Controller == null)
                return new Dictionary<string, ControllerCommandInfo>();
            Type type = Controller.GetType();
            Dictionary<string, ControllerCommandInfo> commandsFound = new Dictionary<string, ControllerCommandInfo>();
            foreach (MethodInfo info in type.GetMethods())
            {
                // With inherit set to false, an overriding method must repeat the attributes
                // itself, because those on the base declaration are not seen here.
                Object[] atributi = info.GetCustomAttributes(false);
                if (atributi.Length > 0)
                {
                    // A method that carries only other attributes still gets a
                    // ControllerCommandInfo. Its default Command has a null Key, so the check
                    // below drops it.
                    ControllerCommandInfo cci = new ControllerCommandInfo();
                    foreach (Object obj in atributi)
                    {
                        if (obj is ControllerCommandAttribute)
                        {
                            ControllerCommandAttribute ca = obj as ControllerCommandAttribute;
                            cci.Command = ca;
                            cci.SetCommand(Controller, info);
                        }
                        if (obj is ControllerCommandAppearanceAttribute)
                        {
                            ControllerCommandAppearanceAttribute appCommand = obj as ControllerCommandAppearanceAttribute;
                            cci.CommandAppearance = appCommand;
                        }
                    }

                    // Commands with a null or empty key are skipped. Two methods sharing a key
                    // make Dictionary.Add throw ArgumentException.
                    if (!string.IsNullOrEmpty(cci.Command.Key))
                        commandsFound.Add(cci.Command.Key, cci);
                }
            }
            return commandsFound;
        }

        public IHost Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public virtual Control GetFilterControl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual string GetLookupText(DataSet Data, int? ObjectID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void ConfigureFilterFromDefaults(object Filter, DefaultContainer Defaults)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool Refresh()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Form[] ControlledForms
        {
            // ToArray returns a new array, so callers cannot add to or remove from the owned list
            // through it.
            get { return _ownedForms.ToArray(); }
        }

        public int CurrentObject
        {
            get
            {
                lock (new Object())
                {
                    return _currentObject;
                }
            }
        }

        protected virtual void InitTools()
        {
            throw new NotImplementedException("Metoda 'InitTools' nije implementirana!");
        }

        public List<string> VisibleTools
        {
            get
            {
                // Unlike ControlledForms, this hands out the live list, so changes made by the
                // caller affect the controller's own tool list.
                return _tools;
            }
        }
        public virtual List<string> GetVisibleTools()
        {
            throw new NotImplementedException("Metoda 'List<string> GetVisibleTools()' nije implementirana!");
        }

        /// <summary>
        /// Must be overridden, because the base throws for every command key and object.
        /// </summary>
        public virtual bool CheckUserPriviledgesOnObject(string CoomandKey, int ObjectID)
        {
            throw new NotImplementedException("Morate napraviti vlastito preopterećenje metode!");
        }

        public bool ShouldRefresh
        {
            get
            {
                lock (new Object())
                {
                    return _shouldRefresh;
                }
            }
            set
            {
                lock (new Object())
                {
                    _shouldRefresh = value;
                }
            }
        }
    }
}
