// Stand-in for the Office add-in runtime (Microsoft.Office.Tools, .Word, .Ribbon) and for
// Microsoft.Office.Core: an add-in's start and stop, and ribbons built from tabs, groups and
// buttons that the Word stand-in shows in its document windows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The namespace holds Office's shared types; the add-in imports it and uses none of them.
    /// </summary>
    public enum MsoTriState
    {
        msoFalse = 0,
        msoTrue = -1
    }
}

namespace Microsoft.Office.Tools
{
    /// <summary>
    /// An add-in as the host runs it: the host creates it for its application, asks it for its
    /// ribbons, starts it, and stops it when the host quits.
    /// </summary>
    public abstract class AddInBase
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected virtual RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[0];
        }

        /// <summary>
        /// Loads the add-in into the Word stand-in's application: its ribbons go to the document
        /// windows, then it starts; it stops when the application quits.
        /// </summary>
        public void Load(Microsoft.Office.Interop.Word.Application application)
        {
            application.Ribbons.AddRange(CreateRibbonObjects());
            Startup?.Invoke(this, EventArgs.Empty);
            application.Quit += () => Shutdown?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public class RibbonBase : Component
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new List<RibbonTab>();
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; private set; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; private set; }
    }

    /// <summary>
    /// Finds the ribbons that the factory has made.
    /// </summary>
    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// A ribbon element; Changed tells the windows showing it to show it again.
    /// </summary>
    public abstract class RibbonComponent : Component
    {
        private string label;

        internal event Action Changed;

        public string Name { get; set; }

        public string Label
        {
            get { return label; }
            set { label = value; OnChanged(); }
        }

        protected void OnChanged()
        {
            Changed?.Invoke();
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonTab()
        {
            Groups = new List<RibbonGroup>();
        }

        public IList<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public RibbonGroup()
        {
            Items = new List<RibbonControl>();
        }

        public IList<RibbonControl> Items { get; private set; }
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public abstract class RibbonControl : RibbonComponent
    {
        private bool enabled = true;
        private string superTip;

        public event RibbonControlEventHandler Click;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }

        public string SuperTip
        {
            get { return superTip; }
            set { superTip = value; OnChanged(); }
        }

        internal void OnClick()
        {
            if (enabled)
                Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonButton : RibbonControl
    {
    }

    public class RibbonSplitButton : RibbonControl
    {
    }
}
