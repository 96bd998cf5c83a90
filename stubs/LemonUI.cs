// Stand-in for LemonUI (the menu library for ScriptHookVDotNet v3), which draws only inside the game.
// Menus take the frontend controls from GTA.Game and are drawn by printing the visible one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using GTA;
using LemonUI.Elements;
using LemonUI.Menus;

namespace LemonUI
{
    public class ObjectPool
    {
        private readonly List<NativeMenu> menus = new List<NativeMenu>();
        private string drawn;

        public void Add(NativeMenu menu) => menus.Add(menu);

        /// <summary>Takes this frame's input in the visible menu, then prints it when its text changed.</summary>
        public void Process()
        {
            menus.Find(menu => menu.Visible)?.ProcessControls();
            string text = menus.Find(menu => menu.Visible)?.Draw();
            if (text != drawn) Console.WriteLine(text ?? "(menu closed)");
            drawn = text;
        }
    }
}

namespace LemonUI.Menus
{
    public class NativeMenu
    {
        private readonly List<NativeItem> items = new List<NativeItem>();
        private readonly string title;
        private readonly string subtitle;
        private NativeMenu parent;
        private int index;

        public NativeMenu(string title, string subtitle)
        {
            this.title = title;
            this.subtitle = subtitle;
        }

        public bool Visible { get; set; }
        public NativeItem SelectedItem => items.Count == 0 ? null : items[index];
        /// <summary>
        /// The banner is only stored and never drawn here, unlike in LemonUI, which shows it at the
        /// top of the menu.
        /// </summary>
        public ScaledTexture Banner { get; set; }

        public void Add(NativeItem item) => items.Add(item);

        /// <summary>Adds an item that opens the submenu and hides this one.</summary>
        public void Add(NativeMenu menu)
        {
            var item = new NativeItem(menu.title, menu.subtitle);
            item.Activated += (sender, e) =>
            {
                Visible = false;
                menu.Visible = true;
            };
            menu.parent = this;
            items.Add(item);
        }

        /// <summary>
        /// Only up, down, accept and cancel are read here. LemonUI also uses left and right to
        /// change a dynamic item, so here a NativeDynamicItem changes only when a script sets
        /// SelectedItem.
        /// </summary>
        internal void ProcessControls()
        {
            if (items.Count > 0 && Game.IsControlJustPressed(GTA.Control.FrontendUp)) index = (index + items.Count - 1) % items.Count;
            if (items.Count > 0 && Game.IsControlJustPressed(GTA.Control.FrontendDown)) index = (index + 1) % items.Count;
            if (Game.IsControlJustPressed(GTA.Control.FrontendAccept)) SelectedItem?.OnActivated();
            else if (Game.IsControlJustPressed(GTA.Control.FrontendCancel))
            {
                Visible = false;
                if (parent != null) parent.Visible = true;
            }
        }

        internal string Draw()
        {
            var text = new StringBuilder("== " + title + " | " + subtitle + " ==\n");
            foreach (NativeItem item in items) text.Append(item == SelectedItem ? "> " : "  ").Append(item.Text).Append('\n');
            if (!string.IsNullOrWhiteSpace(SelectedItem?.Description)) text.Append("   (" + SelectedItem.Description + ")\n");
            return text.ToString().TrimEnd('\n');
        }
    }

    public class NativeItem
    {
        public NativeItem(string title, string description, string altTitle = "")
        {
            Title = title;
            Description = description;
            AltTitle = altTitle;
        }

        public event EventHandler Activated;
        public string Title { get; set; }
        public string Description { get; set; }
        public string AltTitle { get; set; }

        internal virtual string Text => string.IsNullOrEmpty(AltTitle) ? Title : Title + "  <" + AltTitle + ">";

        internal void OnActivated() => Activated?.Invoke(this, EventArgs.Empty);
    }

    public class NativeCheckboxItem : NativeItem
    {
        public NativeCheckboxItem(string title, string description, bool check) : base(title, description)
        {
            Checked = check;
        }

        public bool Checked { get; set; }

        internal override string Text => Title + (Checked ? "  [x]" : "  [ ]");
    }

    public class NativeDynamicItem<T> : NativeItem
    {
        public NativeDynamicItem(string title, T item) : base(title, "")
        {
            SelectedItem = item;
        }

        public T SelectedItem { get; set; }

        internal override string Text => Title + "  < " + SelectedItem + " >";
    }
}

namespace LemonUI.Elements
{
    /// <summary>A texture drawn on screen: nothing is drawn here.</summary>
    public class ScaledTexture
    {
        public ScaledTexture(PointF position, SizeF size, string dictionary, string texture) { }
    }
}

namespace LemonUI.Scaleform
{
    /// <summary>Holds the namespace that Main.cs imports; none of its members are used.</summary>
    internal class Scaleform { }
}
