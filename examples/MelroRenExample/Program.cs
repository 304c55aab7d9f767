// Example of the controls library (MelroRen): one tab a screen. Run it with the number of a
// tab to open on that tab.
using System;
using System.Drawing;
using System.Windows.Forms;
using MelroRen.RalvobexPanels.AdvanceShare.LinkPanel;
using MelroRen.RalvobexPanels.BasicShare;
using MelroRen.RalvobexPanels.LinkManageForm;
using MelroRen.ZaprPanels.LoginForm;
using Sylelor.ContentSharing.Common.Objects;
using Status = ZaprUserControls.Global.Enums.LoginPanelStatus;

static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for drag and drop, the clipboard and common
    /// dialogs.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        // Each status gets its own panel because a control has only one parent. Adding one panel
        // to a second tab page would take it out of the first.
        foreach (Status status in new[] { Status.Offline, Status.LoginInProgress, Status.Online })
        {
            LoginPanel login = new LoginPanel { Dock = DockStyle.Fill, UserName = "alice", WelcomeMessage = "Welcome" };
            login.LoginStatus = status;
            // Only the online panel gets contacts, so the other two tabs show an empty tree.
            if (status == Status.Online)
            {
                login.ZaprTreeView.UpdateNodes("bob@mail.example", "bob", ZaprTree.Enums.NodeType.Contact, true, true, -1);
                login.ZaprTreeView.UpdateNodes("carol@mail.example", "carol", ZaprTree.Enums.NodeType.Contact, false, true, -1);
            }
            Add(tabs, status == Status.Offline ? "Offline" : status == Status.Online ? "Online" : "Signing in", login);
        }

        LinkManagePanel links = new LinkManagePanel { Dock = DockStyle.Fill };
        links.ListViewShares.Items.Add(new ListViewItem(new[] { "report.txt", "Report", "13-Dec-2026", "1 KB" }));
        links.ListViewShares.Items.Add(new ListViewItem(new[] { "photos", "Holiday", "12-Dec-2026", "0 KB" }));
        Add(tabs, "Links", links);

        // Enum.GetValues returns the steps sorted by value. The tab name is the step's value plus
        // one, not its place in that list.
        foreach (BasicShareWizard.WizardStep step in Enum.GetValues(typeof(BasicShareWizard.WizardStep)))
        {
            BasicShareWizard wizard = new BasicShareWizard { Dock = DockStyle.Fill };
            wizard.PanelWizard3.LinkURL = "http://contentshare.example/alice/desk/0123456789abcdef";
            wizard.PanelWizard4.Emails = "bob@mail.example";
            wizard.PanelWizard6.EmailsConfirmed = "bob@mail.example";
            wizard.CurrentWizardStep = step;
            Add(tabs, "Wizard " + ((int)step + 1), wizard);
        }

        AdvancedAddLinkPanel advanced = new AdvancedAddLinkPanel { Dock = DockStyle.Fill };
        advanced.AddLink(new ObjectLink { LocalPath = "/home/alice/report.txt", FileHashCode = "a1", DisplayName = "(null)", Comment = "(null)", LocalDBKey = -1, URL = "http://contentshare.example/alice/desk/a1" });
        advanced.AddLink(new ObjectLink { LocalPath = "/home/alice/photos", FileHashCode = "b2", DisplayName = "Holiday", Comment = "Pictures", Security = ObjectLink.SecurityType.Secure, LocalDBKey = 3, URL = "http://contentshare.example/alice/desk/b2" });
        Add(tabs, "Advanced", advanced);

        // Tabs are numbered in the order they were added: 0 Offline, 1 Signing in, 2 Online, 3
        // Links, then the wizard steps from 4, and Advanced last. A non-numeric argument makes
        // int.Parse throw before the form is shown.
        if (args.Length > 0) tabs.SelectedIndex = int.Parse(args[0]);
        Form form = new Form { Text = "MelroRen controls", ClientSize = new Size(560, 520) };
        form.Controls.Add(tabs);
        Application.Run(form);
    }

    static void Add(TabControl tabs, string name, Control control)
    {
        TabPage page = new TabPage(name);
        page.Controls.Add(control);
        tabs.TabPages.Add(page);
    }
}
