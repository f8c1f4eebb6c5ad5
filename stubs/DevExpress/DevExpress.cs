// Stand-in for the DevExpress WinForms suite, which can't be had here. Each type the program names is a thin
// subclass of the nearest Windows Forms control or a plain class, with only the members the program calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class AppearanceOptions { public bool UseFont { get; set; } }
}

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private readonly Control owner;
        public AppearanceObject(Control owner) { this.owner = owner; }
        /// <summary>
        /// Font reads and writes the owner's font at once, and Options.UseFont is never read; in
        /// DevExpress an appearance font is applied only while UseFont is true.
        /// </summary>
        public Font Font { get { return owner.Font; } set { owner.Font = value; } }
        public Drawing.AppearanceOptions Options { get; } = new Drawing.AppearanceOptions();
    }

    public class ImageCollection : Component { }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        /// <summary>
        /// Setting SkinName changes nothing in this stub, whereas DevExpress repaints its controls
        /// with the named skin.
        /// </summary>
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        // No skins are drawn here: Windows Forms paints the controls itself.
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { Appearance = new Utils.AppearanceObject(this); }
        public Utils.AppearanceObject Appearance { get; }
        /// <summary>
        /// Each form gets its own look-and-feel object, not tied to UserLookAndFeel.Default; in
        /// DevExpress a form's look and feel follows the default one while UseDefaultLookAndFeel is
        /// true.
        /// </summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }

    public class SimpleButton : Button
    {
        public SimpleButton() { Appearance = new Utils.AppearanceObject(this); }
        public Utils.AppearanceObject Appearance { get; }
    }

    public class LabelControl : Label { }
    public class TextEdit : TextBox { }
    public class ButtonEdit : TextEdit { }
    public class PopupContainerEdit : TextEdit { }
    public class PopupContainerControl : Panel { }
    public class GroupControl : GroupBox { }
    public class PanelControl : Panel { }
    public class SplitterControl : Splitter { }
    public class CheckEdit : CheckBox { }
    public class ListBoxControl : ListBox { }

    public class DateEdit : DateTimePicker
    {
        public DateTime DateTime { get { return Value; } set { Value = value; } }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new ComboBoxProperties(this); }
        public ComboBoxProperties Properties { get; }
    }

    public class ComboBoxProperties
    {
        private readonly ComboBox owner;
        public ComboBoxProperties(ComboBox owner) { this.owner = owner; }
        public ComboBox.ObjectCollection Items { get { return owner.Items; } }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : Component { }
}

namespace DevExpress.XtraEditors.Controls
{
    public class NavigatorButton
    {
        internal readonly Action<NavigatorButton> run;
        internal NavigatorButton(Action<NavigatorButton> run) { this.run = run; }
    }

    public class NavigatorButtons
    {
        public NavigatorButtons(Func<CurrencyManager> current)
        {
            EndEdit = new NavigatorButton(b => { CurrencyManager cm = current(); if (cm != null) cm.EndCurrentEdit(); });
        }
        public NavigatorButton EndEdit { get; }
        public void DoClick(NavigatorButton button) { button.run(button); }
    }

    public class ControlNavigator
    {
        public ControlNavigator(NavigatorButtons buttons) { Buttons = buttons; }
        public NavigatorButtons Buttons { get; }
    }
}

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGrid
    {
        public GridControl()
        {
            EmbeddedNavigator = new XtraEditors.Controls.ControlNavigator(new XtraEditors.Controls.NavigatorButtons(
                () => DataSource == null ? null : (CurrencyManager)BindingContext[DataSource]));
        }
        public XtraEditors.Controls.ControlNavigator EmbeddedNavigator { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : Component { }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component { }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl
    {
        private XtraTabPage shown;
        public event TabPageChangedEventHandler SelectedPageChanged;
        public XtraTabPage SelectedTabPage { get { return (XtraTabPage)SelectedTab; } set { SelectedTab = value; } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage prev = shown;
            shown = SelectedTabPage;
            if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(prev, shown));
        }
    }
}

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public BarItemVisibility Visibility { get; set; }
    }

    public class BarButtonItem : BarItem { }
    public class BarSubItem : BarItem { }
    public class BarLinkContainerItem : BarItem { }
    public class BarButtonGroup : BarItem { }
    public class PopupMenu : Component { }
    public class BarAndDockingController : Component { }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraEditors.XtraForm { }
    public class RibbonControl : Control { }
    public class RibbonPage : Component { }
    public class RibbonPageGroup : Component { }
    public class RibbonMiniToolbar : Component { }
    public class ApplicationMenu : Component { }
}

namespace DevExpress.XtraNavBar
{
    public class NavBarControl : Control { }
    public class NavBarGroup : Component { }
    public class NavBarItem : Component { }
}

namespace DevExpress.XtraScheduler
{
    public class SchedulerControl : Control { }
    public class SchedulerStorage : Component { }
    public class DateNavigator : Control { }
}

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem : Component { }
    public class PrintableComponentLink : Component { }
}
