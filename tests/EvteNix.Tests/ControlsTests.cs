using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelroRen.General.ZaprListViews;
using MelroRen.RalvobexButtons;
using MelroRen.RalvobexCheckBox;
using MelroRen.RalvobexPanels.AdvanceShare.LinkPanel;
using MelroRen.RalvobexPanels.BasicShare;
using MelroRen.RalvobexPanels.LinkManageForm;
using MelroRen.ZaprPanels.LoginForm;
using Sylelor.ContentSharing.Common.Objects;
using Xunit;
using ZaprTree;
using Status = ZaprUserControls.Global.Enums.LoginPanelStatus;

namespace EvteNix.Tests
{
    /// <summary>
    /// Tests of single controls. Each control is shown in a throwaway form on the test thread, or
    /// raised directly when it needs no window.
    /// </summary>
    public class ControlsTests
    {
        /// <summary>Calls a protected handler of a control, as the window system would.</summary>
        internal static void Raise(object control, string method, EventArgs args)
        {
            // The handler is looked up by the exact runtime type of args, so args must be the type
            // the handler declares, such as ColumnClickEventArgs for OnColumnClick. If nothing
            // matches, GetMethod returns null and the Invoke call throws.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        private static Form Show(Control control)
        {
            // Mono may hand messages left for the windows of a closed program window to the next
            // thread that pumps; one that fails closes all open forms, so they are pumped before this one opens.
            Application.DoEvents();
            // The form is 20 px larger each way than the control, e.g. a 240x480 panel gets a
            // 260x500 client area.
            var form = new Form { ClientSize = control.Size + new Size(20, 20) };
            form.Controls.Add(control);
            form.Show();
            // This lets the new form handle its creation and layout messages before the test
            // asserts anything.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void LoginPanelShowsTheFieldsOrTheTreeAndTheHeaderFollows()
        {
            var panel = new LoginPanel { Size = new Size(240, 480) };
            using (Show(panel))
            {
                panel.LoginStatus = Status.NotSignedin;
                Assert.True(panel.TextBoxUserName.Visible && panel.TextBoxUserName.Enabled);
                Assert.False(panel.ZaprTreeView.Visible);
                Assert.False(panel.PanelTheTop.ButtonAddShare.Visible);

                panel.LoginStatus = Status.Signingin;
                Assert.False(panel.TextBoxUserName.Enabled);
                // The header has its own status value, LoggingIn, for the panel's Signingin.
                Assert.Equal(Status.LoggingIn, panel.PanelTheTop.LoginStatus);

                panel.LoginStatus = Status.SignedIn;
                Assert.True(panel.ZaprTreeView.Visible);
                Assert.False(panel.TextBoxUserName.Visible);
                Assert.True(panel.PanelTheTop.ButtonAddShare.Visible);

                panel.LoginStatus = Status.Offline;
                Assert.True(panel.TextBoxUserName.Enabled);
                // Turning auto login on also turns saving the password on.
                panel.IsAutoLogin = true;
                Assert.True(panel.IsSavePassword);
            }
        }

        [Fact]
        public void WizardEnablesNextOnlyWithAFileAndShowsEachStep()
        {
            var wizard = new BasicShareWizard();
            using (Show(wizard))
            {
                Assert.False(wizard.ButtonNext.Active);
                // The path goes into the first TextBox found among the children of the first
                // page's child controls.
                wizard.PanelWizard1.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<TextBox>()).First().Text = "/tmp/a.txt";
                wizard.CurrentWizardStep = BasicShareWizard.WizardStep.LoadLink;
                Assert.True(wizard.ButtonNext.Active);
                Assert.Equal("/tmp/a.txt", wizard.PanelWizard1.FilePath);

                // These three arrays are indexed by the step's integer value. Enum.GetValues
                // returns the steps sorted by value, so this assumes the steps run 0 to 5 in page
                // order.
                var pages = new Control[] { wizard.PanelWizard1, wizard.PanelWizard2, wizard.PanelWizard3, wizard.PanelWizard4, wizard.PanelWizard5, wizard.PanelWizard6 };
                string[] titles = { "Share", "Share", "Shared Successfully", "Notify", "Notify", "Notify" };
                string[] next = { "Next >", "Next >", "Yes", "Next >", "Send", "Ok" };
                foreach (BasicShareWizard.WizardStep step in Enum.GetValues(typeof(BasicShareWizard.WizardStep)))
                {
                    wizard.CurrentWizardStep = step;
                    // Exactly one page may be visible: the one whose index equals the step.
                    Assert.Equal(new[] { (int)step }, Enumerable.Range(0, 6).Where(i => pages[i].Visible));
                    Assert.Equal(titles[(int)step], wizard.PanelTitle.TitleName);
                    Assert.Equal(next[(int)step], wizard.ButtonNext.Text);
                }
            }
        }

        [Fact]
        public void LinkListEnablesTheToolbarOnSelectionAndSortsByTheClickedColumn()
        {
            var panel = new LinkManagePanel();
            using (Show(panel))
            {
                ListView list = panel.ListViewShares;
                list.Items.Add(new ListViewItem(new[] { "b.txt", "Beta" }));
                list.Items.Add(new ListViewItem(new[] { "a.txt", "Zulu" }));
                var buttons = panel.ToolBarLinks.Controls.OfType<ZpImageButton>().ToArray();
                Assert.Equal(4, buttons.Length);
                Assert.All(buttons, b => Assert.False(b.Active));

                // DoEvents lets the selection change reach the panel before the toolbar is
                // checked.
                list.Items[0].Selected = true;
                Application.DoEvents();
                Assert.All(buttons, b => Assert.True(b.Active));
                list.SelectedItems.Clear();
                Application.DoEvents();
                Assert.All(buttons, b => Assert.False(b.Active));

                // The first click on column 1 sorts descending (Zulu, Beta) and the second sorts
                // ascending (Beta, Zulu).
                Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "Zulu", "Beta" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "Beta", "Zulu" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }

        [Fact]
        public void LinkRowsAreAddedAndDeleted()
        {
            var panel = new AdvancedAddLinkPanel();
            using (Show(panel))
            {
                // A LocalDBKey of -1 marks a link that is not stored yet; 5 is a stored one.
                var unsaved = new ObjectLink { LocalPath = "/tmp/a.txt", FileHashCode = "aaaa", DisplayName = "(null)", LocalDBKey = -1 };
                var saved = new ObjectLink { LocalPath = "/tmp/b.txt", FileHashCode = "bbbb", DisplayName = "Bee", LocalDBKey = 5 };
                panel.AddLink(unsaved);
                panel.AddLink(saved);
                Assert.Equal(2, panel.LinkControls.Count);
                int deleted = 0;
                object changed = null;
                panel.DeleteLinkOccured += (id, sender) => deleted = id;
                panel.ContentChanged += sender => changed = sender;

                // Rows are keyed by FileHashCode.
                Control savedRow = panel.LinkControls["bbbb"];
                // Editing the name raises ContentChanged with the row as sender and writes the
                // name back into the ObjectLink.
                savedRow.Controls.OfType<TextBox>().First().Text = "Bees";
                Assert.Same(savedRow, changed);
                Assert.Equal("Bees", saved.DisplayName);

                // Deleting a stored row only reports its key (5) and leaves the row in place.
                // Deleting an unstored row removes it at once.
                Raise(savedRow.Controls.OfType<ZpImageButton>().Single(), "OnClick", EventArgs.Empty);
                Assert.Equal(5, deleted);
                Assert.Equal(2, panel.LinkControls.Count);
                Raise(panel.LinkControls["aaaa"].Controls.OfType<ZpImageButton>().Single(), "OnClick", EventArgs.Empty);
                Assert.Equal(1, panel.LinkControls.Count);
            }
        }

        /// <summary>
        /// Exposes the protected OnDragDrop so a drop can be made without a drag session.
        /// </summary>
        private class DropTree : ZpTreeView
        {
            public void Drop(DragEventArgs args) { OnDragDrop(args); }
        }

        [Fact]
        public void TreeMarksContactsOnlineAndHandsOnDroppedFiles()
        {
            var tree = new DropTree { Size = new Size(200, 200) };
            using (Show(tree))
            {
                tree.UpdateNodes("bob@mail.example", "bob", ZaprTree.Enums.NodeType.Contact, true, true, -1);
                // The lookup uses a different case than the node was added with, and still finds
                // it.
                ZgNode bob = tree.FindNode("BOB@mail.example");
                Assert.True(bob.IsOnline);
                // Updating the same address changes the existing node instead of adding one, so
                // the count stays 1.
                tree.UpdateNodes("bob@mail.example", "bob", ZaprTree.Enums.NodeType.Contact, false, true, -1);
                Assert.False(bob.IsOnline);
                Assert.Equal(1, tree.Nodes.Count);

                string[] dropped = null;
                ZgNode target = null;
                tree.FilesDropped += (files, node) => { dropped = files; target = node; };
                // DragEventArgs takes screen coordinates. The point is 2 px inside bob's bounds so
                // the hit lands on his node.
                Point onNode = tree.PointToScreen(new Point(bob.Bounds.X + 2, bob.Bounds.Y + 2));
                var data = new DataObject(DataFormats.FileDrop, new[] { "/tmp/a.txt" });
                tree.Drop(new DragEventArgs(data, 0, onNode.X, onNode.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "/tmp/a.txt" }, dropped);
                Assert.Same(bob, target);
            }
        }

        [Fact]
        public void CheckBoxAndButtonAnswerTheKeyboardOnlyWhileActive()
        {
            var box = new ZpCheckBox();
            var button = new ZpNormalButton();
            int clicks = 0;
            button.Click += delegate { clicks++; };
            // Space checks the box and clicks the button while they are active.
            Raise(box, "OnKeyUp", new KeyEventArgs(Keys.Space));
            Raise(button, "OnKeyUp", new KeyEventArgs(Keys.Space));
            Assert.True(box.Checked);
            Assert.Equal(1, clicks);

            // Once inactive, neither key is acted on: the box stays checked and the click count
            // stays 1. The button also becomes disabled.
            box.Active = false;
            button.Active = false;
            Raise(box, "OnKeyUp", new KeyEventArgs(Keys.Space));
            Raise(button, "OnKeyUp", new KeyEventArgs(Keys.Return));
            Assert.True(box.Checked);
            Assert.Equal(1, clicks);
            Assert.False(button.Enabled);
        }
    }
}
