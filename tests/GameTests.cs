/*
 * Drives the shared game through GameFixture and checks it end to end. All tests but the first
 * begin with Restart, which leaves the real timer nearly idle so that Tick moves the clock to
 * exact times; the pause and speed tests let the timer run at 1 ms instead. Machine states are
 * compared as pixel colours, milestones come from the fixture's time-and-name log, and game values
 * are read on the window's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using OPT;
using OPT.Controls;
using Xunit;

[Collection("Game")]
public class GameTests
{
    private readonly GameFixture game;

    public GameTests(GameFixture AGame)
    {
        game = AGame;
    }

    /// <summary>
    /// Pixel (8, 8) of each state image, the pixel GameFixture.State reads from a panel, so an
    /// equal colour means the panel shows that image.
    /// </summary>
    static readonly Color Setup = OPT.Properties.Resources.setup.GetPixel(8, 8);
    static readonly Color Ready = OPT.Properties.Resources.Ready.GetPixel(8, 8);
    static readonly Color Running = OPT.Properties.Resources.Runing.GetPixel(8, 8);
    static readonly Color NotReady = OPT.Properties.Resources.NotReady.GetPixel(8, 8);
    /// <summary>
    /// Index order used by the state arrays below; the first test expects captions A to E in this
    /// order.
    /// </summary>
    static readonly string[] Line = { "pinkP1Panel", "greenStep1Panel", "pinkP2Panel", "statusPanel", "productionView" };

    static List<Information> Notices()
    {
        // A notice can be a direct child of the window or already inside pnlInformation; both
        // groups are gathered, as the Notices test watches one move between them.
        return GameFixture.Ui(() => FmMain.Instance.Controls.OfType<Information>().Concat(GameFixture.Find("pnlInformation").Controls.OfType<Information>()).ToList());
    }

    static string NoticeText(Information ANotice)
    {
        return GameFixture.Ui(() => ANotice.Controls.Find("lblInfo", true)[0].Text);
    }

    static void ExpandButton(Control AControl)
    {
        // Presses the first Button of the first child control, which is the header button of both
        // notices and the result control.
        GameFixture.Ui(() => AControl.Controls[0].Controls.OfType<Button>().First().PerformClick());
    }

    /// <summary>
    /// How many times AName comes in the names after the first AFrom and before the first ATo.
    /// </summary>
    static int Between(List<string> ANames, string AName, int AFrom, int ATo)
    {
        // Counts indices AFrom to ATo - 1: for x, a, a, a with AFrom 1 and ATo 3 it gives 2; when
        // ATo is not above AFrom, Take returns nothing and it gives 0.
        return ANames.Skip(AFrom).Take(ATo - AFrom).Count(n => n == AName);
    }

    [Fact]
    public void Start_OpensTheWindowWithTheLineChartAndControls_AndTheLinkListens()
    {
        Assert.Equal(new[] { "A", "B", "C", "D", "E" }, Line.Select(c => GameFixture.Machine(c).Caption).ToArray());
        Assert.True(GameFixture.Ui(() => Line.All(c => GameFixture.Find(c).Visible) && GameFixture.Find("money").Visible && GameFixture.Find("btnStart").Visible));
        using (TcpClient client = new TcpClient())
        {
            client.Connect("127.0.0.1", 8181);
            Assert.True(client.Connected);
        }
    }

    [Fact]
    public void Auto_SetsUpMakesPartsSwitchesAtTheCountsAssemblesAndSells()
    {
        game.Restart(false);
        Assert.Equal(new[] { Setup, Setup, NotReady, NotReady, Setup }, Line.Select(GameFixture.State).ToArray());
        // Tick stops as soon as TotalTime reaches its argument, so each check lands a few ticks
        // after the setup ends the log puts at 120, 180 and 240.
        GameFixture.Tick(125);
        Assert.Equal(Running, GameFixture.State("greenStep1Panel"));
        GameFixture.Tick(181);
        Assert.Equal(Ready, GameFixture.State("productionView"));
        GameFixture.Tick(241);
        Assert.Equal(Running, GameFixture.State("pinkP1Panel"));
        GameFixture.Tick(2300);

        List<string> log = game.Log;
        Assert.Contains("120 AfterStep1Setup", log);
        Assert.Contains("180 AfterSetup", log);
        Assert.Contains("240 AfterP1Setup", log);
        List<string> names = log.Select(m => m.Split(' ')[1]).ToList();
        int step3 = names.IndexOf("BeginStep3Setup"), p2 = names.IndexOf("BeginP2Setup");
        // IndexOf from a start index finds the first match from there on, so p1Again and
        // step1Again are the first setups after the other line switched, and step3Again is the
        // second Step3 setup.
        int p1Again = names.IndexOf("BeginP1Setup", p2), step1Again = names.IndexOf("BeginStep1Setup", step3);
        int step3Again = names.IndexOf("BeginStep3Setup", step3 + 1);
        Assert.True(step3 < p2 && p2 < p1Again && p1Again < step1Again && step1Again < step3Again);
        // Each kind counts 33 parts before its switch, and Step1 counts 21 after its second setup.
        Assert.Equal(33, Between(names, "AfterStep1Produced", 0, step3));
        Assert.Equal(33, Between(names, "AfterP1Produced", 0, p2));
        Assert.Equal(33, Between(names, "AfterP2Produced", p2, p1Again));
        Assert.Equal(33, Between(names, "AfterStep3Produced", step3, step1Again));
        Assert.Equal(21, Between(names, "AfterStep1Produced", step1Again, step3Again));

        int sold = game.Count("AfterProduced");
        Assert.True(sold > 0);
        Assert.Equal(sold, GameFixture.Ui(() => Account.SaledP));
        // Cash traced from the log: 3 P1 starts, 2 Step1 starts and 1 sale give BeginCash - 3 ×
        // Material1 - 2 × Material2 + PPrice.
        Assert.Equal(Tools.BeginCash - Tools.Material1 * game.Count("BeginP1Produce") - Tools.Material2 * game.Count("BeginStep1Produce") + Tools.PPrice * sold,
            GameFixture.Ui(() => Account.Money));
    }

    [Fact]
    public void Pause_StopsTheClock_StartResumes_AndStopResetsTheRunEvenAfterAPause()
    {
        game.Restart(false);
        GameFixture.Set("nudSpeed", 1);
        GameFixture.Wait(() => GameFixture.Now >= 25, 20000);
        GameFixture.Click("btnPause");
        int paused = GameFixture.Now;
        Thread.Sleep(300);
        Assert.Equal(paused, GameFixture.Now);
        GameFixture.Click("btnStart");
        GameFixture.Wait(() => GameFixture.Now > paused + 5, 20000);
        // Restart cleared the log just before the first Start, so a count of 1 shows resuming
        // raised no second Started.
        Assert.Equal(1, game.Count("Started"));

        GameFixture.Click("btnPause");
        Control money = GameFixture.Find("money");
        Assert.True(GameFixture.Ui(() => money.Controls.Count) > 13);
        GameFixture.Click("btnStop");
        Assert.Equal(0, GameFixture.Now);
        Assert.Equal(Tools.BeginCash, GameFixture.Ui(() => Account.Money));
        Assert.Equal(0, GameFixture.Ui(() => PinkMachine.Instance.ProducedP1 + GreenMachine.Instance.ProducedP2 + Product1.ProductsNumber + Subassembly.ProductsNumber));
        Assert.Equal(13, GameFixture.Ui(() => money.Controls.Count));

        GameFixture.Click("btnStart");
        Assert.Equal(2, game.Count("Started"));
        // The log is not cleared between the two runs, so each count of 2 holds one entry from
        // each run.
        Assert.Equal(2, game.Count("BeginP1Setup"));
        Assert.Equal(13 + 6, GameFixture.Ui(() => money.Controls.Count));
    }

    [Fact]
    public void Manual_NoMachineStartsByItself_AClickedMachineSetsUpThenMakesParts_AndClicksActOnlyWhileRunningManual()
    {
        game.Restart(true);
        GameFixture.Tick(50);
        // In manual mode 50 ticks pass with no milestone but Started at 0.
        Assert.Equal(new[] { "0 Started" }, game.Log);

        foreach (string machine in Line)
            GameFixture.PanelClick(GameFixture.Machine(machine));
        Assert.Equal(new[] { "BeginP1Setup", "BeginStep1Setup", "BeginP2Setup", "BeginStep3Setup", "BeginSetup" },
            game.Log.Skip(1).Select(m => m.Split(' ')[1]).ToArray());
        GameFixture.PanelClick(GameFixture.Machine("pinkP1Panel"));
        GameFixture.PanelClick(GameFixture.Machine("greenStep1Panel"));
        GameFixture.Tick(400);
        List<string> log = game.Log;
        // Setups end after the same durations as in auto mode, counted from the clicks at 50: 50 +
        // 120 = 170, 50 + 180 = 230, 50 + 240 = 290.
        Assert.Contains("170 AfterStep1Setup", log);
        Assert.Contains("230 AfterSetup", log);
        Assert.Contains("290 AfterP1Setup", log);
        Assert.True(game.Count("AfterStep1Produced") > 0 && game.Count("AfterP1Produced") > 0);
        // 400 ticks read as 6 hours 40 minutes, that is 400 minutes, so the label shows one tick
        // as one minute.
        Assert.Equal("0 Days 6 Hours 40 Minutes", GameFixture.Ui(() => GameFixture.Find("lblTime").Text));

        // A click while paused and a click in auto mode after resuming both do nothing, and
        // resuming logs nothing, so Paused is the only entry added.
        GameFixture.Click("btnPause");
        GameFixture.PanelClick(GameFixture.Machine("pinkP1Panel"));
        GameFixture.Click("btnStart");
        GameFixture.Ui(() => ((RadioButton)GameFixture.Find("rbAuto")).Checked = true);
        GameFixture.PanelClick(GameFixture.Machine("greenStep1Panel"));
        Assert.Equal(log.Count + 1, game.Log.Count);
        Assert.EndsWith(" Paused", game.Log.Last());
    }

    [Fact]
    public void Speed_TheTimerIntervalSetsHowFastTicksCome()
    {
        game.Restart(false);
        GameFixture.Set("nudSpeed", 1);
        // Ticks over one real second at each interval: 250 ms allows about 4, and 1 ms must give
        // more than four times as many.
        int start = GameFixture.Now;
        Thread.Sleep(1000);
        int fast = GameFixture.Now - start;
        GameFixture.Set("nudSpeed", 250);
        start = GameFixture.Now;
        Thread.Sleep(1000);
        int slow = GameFixture.Now - start;
        GameFixture.Set("nudSpeed", 5000);

        Assert.True(fast > 4 * slow, fast + " ticks at 1 ms, " + slow + " at 250 ms");
    }

    [Fact]
    public void Materials_BookedMaterialBoundsHowManyPartsStart()
    {
        game.Restart(false);
        // The link tests show nudP1 setting BookMaterial1; booking 3 and 0 allows exactly 3 P1
        // starts and no Step1 start in 600 ticks.
        GameFixture.Set("nudP1", 3);
        GameFixture.Set("nudP2", 0);
        GameFixture.Tick(600);
        GameFixture.Set("nudP1", 10000);
        GameFixture.Set("nudP2", 10000);

        Assert.Equal(3, game.Count("BeginP1Produce"));
        Assert.Equal(3, game.Count("AfterP1Produced"));
        Assert.Equal(0, game.Count("BeginStep1Produce"));
    }

    [Fact]
    public void WeekAndGameEnd_PayWagesSellFreeParts_StopTheClock_AndShowTheResult()
    {
        game.Restart(false);
        decimal atWeek = 0;
        int p1Sold = 0, p2Sold = 0;
        EventHandler week = delegate { atWeek = Account.Money; p1Sold = Account.SaledP1; p2Sold = Account.SaledP2; };
        GameFixture.Ui(() => TimeControl.Instance.OneWeekPassed += week);
        // The handler records cash and sales when the week event fires; stopping at 2399 makes the
        // next Tick the single tick that crosses the week, so before is the cash just ahead of it.
        GameFixture.Tick(2399);
        decimal before = GameFixture.Ui(() => Account.Money);
        GameFixture.Tick(2400);
        GameFixture.Ui(() => TimeControl.Instance.OneWeekPassed -= week);
        Assert.True(p1Sold > 0);
        // That tick pays one Salary and adds both prices times the parts the event counted as
        // sold.
        Assert.Equal(before - Tools.Salary + Tools.P1Price * p1Sold + Tools.P2Price * p2Sold, atWeek);

        GameFixture.Tick(5000);
        Assert.Equal(4800, GameFixture.Now);
        Assert.False(GameFixture.Ui(() => GameFixture.Trigger.Enabled));
        Assert.Contains("4800 GameOver", game.Log);
        decimal cash = GameFixture.Ui(() => Account.Money);
        Assert.True(cash > 0);
        Assert.Equal(Tools.Salary * 2, GameFixture.Ui(() => Account.PaidSalary));
        Control money = GameFixture.Find("money");
        // One red bar per wage payment, Salary / 60 pixels high; Convert.ToInt32 rounds the
        // decimal, halves to even.
        Assert.Equal(2, GameFixture.Ui(() => money.Controls.OfType<System.Windows.Forms.Panel>().Count(p => p.BackColor == Color.Red && p.Height == Convert.ToInt32(Tools.Salary / 60))));
        Control result = GameFixture.Find("result");
        Assert.True(GameFixture.Ui(() => result.Visible));
        Assert.Equal("Survivor", GameFixture.Ui(() => result.Controls.Find("lblResult", true)[0].Text));
        Assert.Equal("$" + cash.ToString("F2"), GameFixture.Ui(() => result.Controls.Find("lblMoney", true)[0].Text));

        ExpandButton(result);
        Assert.False(GameFixture.Ui(() => result.Visible));
    }

    [Fact]
    public void OutOfCash_StopsTheClock_WithAnImportantNotice_AndBankrupt()
    {
        game.Restart(true);
        // With no clicks in manual mode the clock stops at 2400, the first week, rather than
        // running to 4800.
        GameFixture.Tick(4800);

        Assert.Equal(2400, GameFixture.Now);
        Assert.False(GameFixture.Ui(() => GameFixture.Trigger.Enabled));
        Control result = GameFixture.Find("result");
        Assert.True(GameFixture.Ui(() => result.Visible));
        Assert.Equal("Bankrupt", GameFixture.Ui(() => result.Controls.Find("lblResult", true)[0].Text));
        Information notice = Notices().Last(n => NoticeText(n).StartsWith("You are out of money"));
        // The notice's border may turn pink only later, so this waits up to 10 s.
        GameFixture.Wait(() => GameFixture.Ui(() => ((Milario.Controls.Vista.Panel)notice.Controls[0]).ColorSetting.BorderColor) == Color.Pink, 10000);

        GameFixture.Ui(() => ((RadioButton)GameFixture.Find("rbAuto")).Checked = true);
        GameFixture.Click("btnStart");
        Assert.False(GameFixture.Ui(() => result.Visible));
        Assert.Equal(13 + 6, GameFixture.Ui(() => GameFixture.Find("money").Controls.Count));
    }

    [Fact]
    public void Notices_SlideIntoTheirContainer_AndCollapseAndExpandOnTheirHeaderButton()
    {
        game.Restart(false);
        List<Information> before = Notices();
        GameFixture.Tick(2400);
        Control container = GameFixture.Find("pnlInformation");
        Information notice = Notices().Except(before).Single();
        Assert.StartsWith("One week passed", NoticeText(notice));
        Assert.True(GameFixture.Ui(() => notice.Parent == FmMain.Instance && notice.Left >= container.Right));

        // The notice starts on the window right of the container and ends inside it, docked to the
        // top.
        GameFixture.Wait(() => GameFixture.Ui(() => notice.Parent == container), 20000);
        Assert.Equal(DockStyle.Top, GameFixture.Ui(() => notice.Dock));
        int height = GameFixture.Ui(() => notice.Height);
        ExpandButton(notice);
        Assert.Equal(20, GameFixture.Ui(() => notice.Height));
        ExpandButton(notice);
        Assert.Equal(height, GameFixture.Ui(() => notice.Height));
    }
}
