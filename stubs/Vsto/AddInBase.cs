// Stand-in for VSTO (Microsoft.Office.Tools): the add-in base class the host starts, and the custom task panes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    /// <summary>The add-in class the host creates: it is given the application and the task panes, asked for its ribbon, then started.</summary>
    public abstract class AddInBase
    {
        public Microsoft.Office.Interop.Word.Application Application { get; set; }
        public CustomTaskPaneCollection CustomTaskPanes { get; set; }
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        public virtual Ribbon.RibbonBase CreateRibbon() => null;
        public void Start() => Startup?.Invoke(this, EventArgs.Empty);
        public void Stop() => Shutdown?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The task panes of the host window; Changed tells the host to redraw them.</summary>
    public class CustomTaskPaneCollection
    {
        private readonly List<CustomTaskPane> _panes = new List<CustomTaskPane>();
        public event EventHandler Changed;

        public int Count => _panes.Count;
        public CustomTaskPane this[int index] => _panes[index];

        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title, OnChanged);
            _panes.Add(pane);
            OnChanged();
            return pane;
        }

        public bool Remove(CustomTaskPane pane)
        {
            var removed = _panes.Remove(pane);
            if (removed) OnChanged();
            return removed;
        }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>One task pane: a user control shown at the host's right while Visible.</summary>
    public class CustomTaskPane
    {
        private readonly Action _changed;
        private bool _visible;
        private int _width = 200;
        private string _title;

        internal CustomTaskPane(UserControl control, string title, Action changed)
        {
            Control = control;
            _title = title;
            _changed = changed;
        }

        public UserControl Control { get; }
        public bool Visible { get => _visible; set { _visible = value; _changed(); } }
        public int Width { get => _width; set { _width = value; _changed(); } }
        public string Title { get => _title; set { _title = value; _changed(); } }
    }
}
