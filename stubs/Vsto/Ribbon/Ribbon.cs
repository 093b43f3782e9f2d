// Stand-in for VSTO (Microsoft.Office.Tools.Ribbon): the ribbon model an add-in builds and the host draws.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public interface RibbonControlEventArgs { RibbonControl Control { get; } }

    public interface RibbonControl
    {
        string Id { get; }
        string Name { get; set; }
        object Tag { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
    }

    public interface RibbonButton : RibbonControl
    {
        string Label { get; set; }
        Image Image { get; set; }
        event RibbonControlEventHandler Click;
        void PerformClick();
    }

    public interface RibbonSplitButton : RibbonControl
    {
        string Label { get; set; }
        Image Image { get; set; }
        IList<RibbonControl> Items { get; }
        event RibbonControlEventHandler Click;
        void PerformClick();
    }

    public interface RibbonTab
    {
        string Name { get; set; }
        string Label { get; set; }
        IList<RibbonGroup> Groups { get; }
    }

    public interface RibbonGroup
    {
        string Name { get; set; }
        string Label { get; set; }
        IList<RibbonControl> Items { get; }
    }

    /// <summary>A ribbon: its tabs, and the host's ribbon interface once the host has drawn it.</summary>
    public class RibbonBase
    {
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public Microsoft.Office.Core.IRibbonUI RibbonUI { get; set; }
        public RibbonFactory Factory { get; } = new RibbonFactory();
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTabImpl();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroupImpl();
        public RibbonButton CreateRibbonButton() => new RibbonButtonImpl();
        public RibbonSplitButton CreateRibbonSplitButton() => new RibbonSplitButtonImpl();
    }

    /// <summary>Name and Label of every ribbon part; each change raises PropertyChanged so the host redraws it.</summary>
    public abstract class RibbonComponentImpl : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get => Get<string>(); set => Set(value); }
        public string Label { get => Get<string>(); set => Set(value); }

        protected T Get<T>(T def = default, [CallerMemberName] string name = null) => _values.TryGetValue(name, out var v) ? (T)v : def;

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            _values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class RibbonTabImpl : RibbonComponentImpl, RibbonTab
    {
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroupImpl : RibbonComponentImpl, RibbonGroup
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    /// <summary>A clickable ribbon control; its Id is its Name.</summary>
    public abstract class RibbonControlImpl : RibbonComponentImpl, RibbonControl
    {
        public string Id => Name;
        public object Tag { get => Get<object>(); set => Set(value); }
        public bool Visible { get => Get(true); set => Set(value); }
        public bool Enabled { get => Get(true); set => Set(value); }
        public Image Image { get => Get<Image>(); set => Set(value); }
        public event RibbonControlEventHandler Click;

        public void PerformClick() => Click?.Invoke(this, new ClickArgs(this));

        private class ClickArgs : RibbonControlEventArgs
        {
            public ClickArgs(RibbonControl control) { Control = control; }
            public RibbonControl Control { get; }
        }
    }

    public class RibbonButtonImpl : RibbonControlImpl, RibbonButton { }

    public class RibbonSplitButtonImpl : RibbonControlImpl, RibbonSplitButton
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }
}
