/*
 * Checks that ConfigDashboard hosts one page at a time and routes context actions and flag changes
 * to the current page. Dashboard exposes the protected ShowControl. Page records the actions it
 * executes, refuses Delete and raises FlagsChanged on demand. The test shows two pages in turn,
 * then a plain Label, and checks the container's contents and caption, action routing, and whose
 * events still reach the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class ConfigDashboardTests
    {
        private sealed class Dashboard : ConfigDashboard
        {
            public void Show(Control control) => ShowControl(control);
        }

        private sealed class Page : UserControl, IContextControl
        {
            public readonly List<ContextAction> Executed = new List<ContextAction>();

            public event EventHandler FlagsChanged;

            public void Execute(ContextAction action) => Executed.Add(action);

            public bool SupportsAction(ContextAction action) => action != ContextAction.Delete;

            public void RaiseFlagsChanged() => FlagsChanged?.Invoke(this, EventArgs.Empty);
        }

        [Fact]
        public void ShownControlReplacesThePreviousOneAndGetsTheActions()
        {
            var container = new Panel();
            var dashboard = new Dashboard { ContainerControl = container };
            var first = new Page { Text = "first" };
            var second = new Page { Text = "second" };
            int flagsChanged = 0;
            dashboard.FlagsChanged += (s, e) => flagsChanged++;

            dashboard.Show(first);
            dashboard.Show(second);
            Assert.Equal(new Control[] { second }, container.Controls.Cast<Control>());
            Assert.Equal("second", container.Text);

            dashboard.Execute(ContextAction.New);
            Assert.Equal(ContextAction.New, Assert.Single(second.Executed));
            Assert.Empty(first.Executed);
            Assert.True(dashboard.SupportsAction(ContextAction.Edit));
            Assert.False(dashboard.SupportsAction(ContextAction.Delete));

            flagsChanged = 0;
            first.RaiseFlagsChanged();
            second.RaiseFlagsChanged();
            // Only the current page's FlagsChanged reaches the dashboard, so showing a new page
            // must unhook the old one. A count of 1 means the first page's event was ignored.
            Assert.Equal(1, flagsChanged);

            dashboard.Show(new Label());
            // A Label is not an IContextControl, so with it shown the dashboard supports no
            // action.
            Assert.False(dashboard.SupportsAction(ContextAction.New));
        }
    }
}
