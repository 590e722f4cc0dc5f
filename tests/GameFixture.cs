using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OPT;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way it starts itself, Program.Main on a thread of its own, once for all the
/// game's tests, and runs their steps on the window's thread.
/// </summary>
public class GameFixture : IDisposable
{
    public readonly List<string> Milestones = new List<string>();
    private readonly Thread ui;

    public GameFixture()
    {
        ui = new Thread(delegate()
        {
            typeof(FmMain).Assembly.GetType("OPT.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        Wait(() => FmMain.Instance != null && FmMain.Instance.IsHandleCreated && FmMain.Instance.Visible, 30000);
        Ui(delegate
        {
            foreach (object machine in new object[] { PinkMachine.Instance, GreenMachine.Instance, YellowMachine.Instance, TimeControl.Instance })
                foreach (EventInfo ev in machine.GetType().GetEvents())
                    if (ev.Name != "OneSecond" && ev.Name != "ExceptionOccured")
                        ev.AddEventHandler(machine, new EventHandler(delegate(object sender, EventArgs e) { lock (Milestones) Milestones.Add(TimeControl.Instance.TotalTime + " " + sender); }));
        });
    }

    /// <summary>
    /// Closes the window, which ends Program.Main, and the player link.
    /// </summary>
    public void Dispose()
    {
        Ui(() => FmMain.Instance.Close());
        ui.Join(10000);
        Communicator.Server = "localhost";
    }

    /// <summary>
    /// Starts a new run in the mode given, with the clock's own timer slowed so that the test moves
    /// the clock itself with Tick.
    /// </summary>
    public void Restart(bool AManual)
    {
        Set("nudSpeed", 5000);
        Click("btnStop");
        Ui(() => ((RadioButton)Find(AManual ? "rbManual" : "rbAuto")).Checked = true);
        lock (Milestones) Milestones.Clear();
        Click("btnStart");
    }

    /// <summary>
    /// Runs the clock's tick handler on the window's thread until the given time or until the clock
    /// stops itself.
    /// </summary>
    public static void Tick(int AUntil)
    {
        MethodInfo tick = typeof(TimeControl).GetMethod("Trigger_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
        Timer trigger = Trigger;
        Ui(delegate
        {
            while (trigger.Enabled && TimeControl.Instance.TotalTime < AUntil)
                tick.Invoke(TimeControl.Instance, new object[] { trigger, EventArgs.Empty });
        });
    }

    public static Timer Trigger
    {
        get { return (Timer)typeof(TimeControl).GetField("Trigger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TimeControl.Instance); }
    }

    public static int Now
    {
        get { return Ui(() => TimeControl.Instance.TotalTime); }
    }

    /// <summary>
    /// The milestones in order, each as "time name".
    /// </summary>
    public List<string> Log
    {
        get { lock (Milestones) return new List<string>(Milestones); }
    }

    public int Count(string AName)
    {
        return Log.FindAll(m => m.EndsWith(" " + AName)).Count;
    }

    /// <summary>
    /// The machine panel inside one of the window's line controls.
    /// </summary>
    public static Milario.Controls.Vista.Panel Machine(string AControl)
    {
        return Ui(() => (Milario.Controls.Vista.Panel)Find(AControl).Controls[0]);
    }

    /// <summary>
    /// The colour of the state image a machine panel shows; each placeholder image is one colour.
    /// </summary>
    public static Color State(string AControl)
    {
        return Ui(() => ((Bitmap)Machine(AControl).Image).GetPixel(8, 8));
    }

    public static void PanelClick(Control APanel)
    {
        Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(APanel, new object[] { EventArgs.Empty }));
    }

    public static void Ui(Action AAction)
    {
        FmMain.Instance.Invoke(AAction);
    }

    public static T Ui<T>(Func<T> AFunc)
    {
        return (T)FmMain.Instance.Invoke(AFunc);
    }

    public static void Wait(Func<bool> ACondition, int ATimeout)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ATimeout);
        while (!ACondition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Thread.Sleep(10);
        }
    }

    public static void WaitTicks(int ATicks, int ATimeout = 60000)
    {
        Wait(() => Ui(() => TimeControl.Instance.TotalTime >= ATicks), ATimeout);
    }

    public static Control Find(string AName)
    {
        return Ui(() => FmMain.Instance.Controls.Find(AName, true)[0]);
    }

    public static void Click(string AButton)
    {
        Ui(() => ((Button)Find(AButton)).PerformClick());
    }

    public static void Set(string AUpDown, int AValue)
    {
        Ui(() => ((NumericUpDown)Find(AUpDown)).Value = AValue);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
