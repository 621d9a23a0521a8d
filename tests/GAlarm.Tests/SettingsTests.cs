/*
 * Checks the settings program's start page for six stored alarms: their rows, a drag that scrolls
 * the list, a tap that selects a row, the menu the bottom bar opens with its eight buttons, and
 * Exit ending the program.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GAlarm.Tests
{
    [Collection("programs")]
    public class SettingsTests
    {
        static object Rows(SettingsRun run)
        {
            // The row list is the Movable object of the page's current subpage.
            return ProgramRun.Get(ProgramRun.Get(run.Page, "CurrentSubpage"), "Movable");
        }

        [Fact]
        public void StartListsTheAlarmsScrollsSelectsOpensTheMenuAndExits()
        {
            Suite.Clear();
            for (int id = 1; id <= 6; id++)
            {
                Suite.StoreAlarm(id, 2, "0" + id + ":30:00", "MoWeFr", DateTime.Now, false);
                Suite.Set(id, "Description", id == 3 ? "Third" : "Alarm " + id);
            }
            // Alarm 3, described "Third", is stored inactive.
            Suite.Set(3, "Active", false);
            using (SettingsRun run = new SettingsRun())
            {
                Assert.Equal(new System.Drawing.Size(240, 320), run.Form.ClientSize);
                Assert.Equal(6, ((IList)run.Get("AlarmsList")).Count);
                object rows = Rows(run);
                Assert.Equal(6, (int)ProgramRun.Get(rows, "Count"));
                // Index 5, the last row, holds the inactive alarm 3, so rows are not in id order.
                object third = ((Array)ProgramRun.Get(rows, "List")).GetValue(5);
                Assert.Equal("Third", ProgramRun.Get(ProgramRun.Get(third, "Alarm"), "Description"));

                // six rows of 50 under a title of 40 and over the bar of 35 are longer than the
                // window: a drag scrolls, as far as the last row's end
                run.Mouse("Down", 100, 200);
                run.Mouse("Move", 100, 20);
                run.Mouse("Up", 100, 20);
                run.Tap(100, 100);
                object selected = SettingsRun.Static("GAlarm.AStartItem", "Selected");
                Assert.Equal("Alarm 4", ProgramRun.Get(ProgramRun.Get(selected, "Alarm"), "Description"));

                // the bar opens the menu with its eight buttons
                run.Tap(120, 310);
                object menu = run.Get("mnuMenu");
                Assert.False((bool)ProgramRun.Get(menu, "Hidden"));
                // The menu grows until its height reaches FullHeight; the test waits up to 5 s for
                // that.
                Assert.True(Suite.WaitFor(() => (int)menu.GetType().GetProperty("Height").GetValue(menu) == (int)ProgramRun.Get(menu, "FullHeight"), 5000));
                foreach (string b in new[] { "btnAdd", "btnQuick", "btnExe", "btnEdit", "btnTest", "btnDel", "btnOptions", "btnExit" })
                    Assert.NotNull(ProgramRun.Get(ProgramRun.Get(menu, b), "Image"));
                // Exit (second column, third row)
                run.Tap(120, 320 - 276 + 200);
                // Ended waits up to 5 s for the program to end.
                Assert.True(run.Ended(5000));
            }
        }
    }
}
