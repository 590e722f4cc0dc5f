using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OPT;
using WebSocketSharp;
using Xunit;

/// <summary>
/// Players on the loopback address, talking to the link that Program.Main starts.
/// </summary>
[Collection("Game")]
public class LinkTests
{
    private readonly GameFixture game;

    public LinkTests(GameFixture AGame)
    {
        game = AGame;
    }

    class Player : IDisposable
    {
        private readonly WebSocket socket;
        private readonly List<string> messages = new List<string>();
        public readonly string Token;

        public Player()
        {
            socket = new WebSocket("ws://127.0.0.1:8181/");
            // Attached before Connect so that messages sent as soon as the connection opens are
            // recorded too.
            socket.OnMessage += delegate(object sender, MessageEventArgs e) { lock (messages) messages.Add(e.Data); };
            socket.Connect();
            Token = Next<RegisterMessage>("Register").Token;
        }

        public List<string> Messages
        {
            get { lock (messages) return new List<string>(messages); }
        }

        public List<T> All<T>(string AKey) where T : JSonObject
        {
            // Parses each retained message; those Next has removed, Register among them, are no
            // longer seen.
            return Messages.Select(m => m.FromJason<T>()).Where(m => m.Key == AKey).ToList();
        }

        /// <summary>
        /// Waits for the first message with the key that comes after those already taken.
        /// </summary>
        public T Next<T>(string AKey) where T : JSonObject
        {
            T found = null;
            GameFixture.Wait(delegate
            {
                lock (messages)
                {
                    // Removes the match together with everything before it: from Register,
                    // InitData, Users, a call to Next("Users") leaves nothing, so that InitData
                    // can no longer be read.
                    int index = messages.FindIndex(m => m.FromJason<JSonObject>().Key == AKey);
                    if (index < 0) return false;
                    found = messages[index].FromJason<T>();
                    messages.RemoveRange(0, index + 1);
                    return true;
                }
            }, 10000);
            return found;
        }

        public void Send(InstructionType AType, string ATo = null, string ANotice = null, int ANumber = 0)
        {
            ClientInstruction instruction = new ClientInstruction(AType);
            // Every instruction carries this player's token as Sender; fields not passed stay null
            // or 0.
            instruction.Sender = Token;
            instruction.To = ATo;
            instruction.Notice = ANotice;
            instruction.Number = ANumber;
            socket.Send(instruction.ToJason());
        }

        public bool Alive
        {
            get { return socket.ReadyState == WebSocketState.Open; }
        }

        public void Dispose()
        {
            socket.Close();
        }
    }

    [Fact]
    public void Connect_SendsTheTokenThenInitDataWithTheCashTrace()
    {
        game.Restart(false);
        GameFixture.Tick(200);
        using (Player player = new Player())
        {
            InitData init = player.Next<InitData>("InitData");
            // The token is 32 characters, and InitData carries the clock's Trace, five entries
            // long after 200 ticks.
            Assert.Equal(32, player.Token.Length);
            Assert.Equal(GameFixture.Ui(() => TimeControl.Instance.Trace), init.Trace);
            Assert.Equal(5, init.Trace.Length);
        }
    }

    static Dictionary<string, string> Names(OnlineUsers AUsers)
    {
        // Pairs each key with the name at the same index, so comparisons ignore list order; a
        // repeated key would make ToDictionary throw.
        return AUsers.Keys.Zip(AUsers.Names, (key, name) => new KeyValuePair<string, string>(key, name)).ToDictionary(p => p.Key, p => p.Value);
    }

    [Fact]
    public void Register_SendsTheUsersToAll_AndTheListShrinksWhenOneLeaves()
    {
        using (Player alice = new Player())
        {
            alice.Send(InstructionType.Register, null, "alice");
            OnlineUsers users = alice.Next<OnlineUsers>("Users");
            Assert.Equal(new[] { alice.Token }, users.Keys);
            Assert.Equal(new[] { "alice" }, users.Names);
            using (Player bob = new Player())
            {
                bob.Send(InstructionType.Register, null, "bob");
                Dictionary<string, string> both = new Dictionary<string, string> { { alice.Token, "alice" }, { bob.Token, "bob" } };
                Assert.Equal(both, Names(alice.Next<OnlineUsers>("Users")));
                Assert.Equal(both, Names(bob.Next<OnlineUsers>("Users")));
            }
            // Closing the second player's socket at the end of its using block makes the link send
            // a new list holding only the first token.
            users = alice.Next<OnlineUsers>("Users");
            Assert.Equal(new[] { alice.Token }, users.Keys);
        }
    }

    [Fact]
    public void Private_ReachesOnlyTheAddressee()
    {
        using (Player alice = new Player())
        using (Player bob = new Player())
        {
            alice.Send(InstructionType.Private, bob.Token, "hello bob");
            PrivateMessage message = bob.Next<PrivateMessage>("Private");
            Assert.Equal(alice.Token, message.Sender);
            Assert.Equal("hello bob", message.Message);
            // The pause gives a misdirected copy time to arrive before checking that the sender
            // received none.
            Thread.Sleep(300);
            Assert.Empty(alice.All<JSonObject>("Private"));
        }
    }

    [Fact]
    public void Instructions_ActOnTheGameAsTheWindowsButtonsDo()
    {
        game.Restart(false);
        // Stopped first, so the run below is started by the link's Start instruction.
        GameFixture.Click("btnStop");
        using (Player player = new Player())
        {
            player.Send(InstructionType.Manual);
            GameFixture.Wait(() => Tools.IsManual, 10000);
            Assert.True(GameFixture.Ui(() => ((RadioButton)GameFixture.Find("rbManual")).Checked));
            player.Send(InstructionType.Auto);
            GameFixture.Wait(() => !Tools.IsManual, 10000);
            // Timer with Number 1 sets the interval to 1 ms, as the Trigger and nudSpeed checks
            // below show.
            player.Send(InstructionType.Timer, ANumber: 1);
            player.Send(InstructionType.Start);
            // Blocks until the link broadcasts Started, so the clock is running before the tick
            // wait.
            player.Next<MileStoneMessage>("Started");
            GameFixture.Wait(() => GameFixture.Now > 10, 20000);
            Assert.Equal(1, GameFixture.Ui(() => GameFixture.Trigger.Interval));
            Assert.True(GameFixture.Ui(() => ((RadioButton)GameFixture.Find("rbAuto")).Checked && ((NumericUpDown)GameFixture.Find("nudSpeed")).Value == 1));

            player.Send(InstructionType.InputP1, ANumber: 7);
            player.Send(InstructionType.InputP2, ANumber: 8);
            player.Send(InstructionType.Pause);
            player.Next<MileStoneMessage>("Paused");
            // InputP1 and InputP2 set both the booked materials and the nudP1 and nudP2 fields.
            Assert.Equal(7, GameFixture.Ui(() => Account.BookMaterial1));
            Assert.Equal(8, GameFixture.Ui(() => Account.BookMaterial2));
            Assert.Equal(new decimal[] { 7, 8 }, GameFixture.Ui(() => new[] { ((NumericUpDown)GameFixture.Find("nudP1")).Value, ((NumericUpDown)GameFixture.Find("nudP2")).Value }));
            Assert.True(GameFixture.Ui(() => Tools.IsPaused && !GameFixture.Trigger.Enabled));

            player.Send(InstructionType.Stop);
            player.Next<MileStoneMessage>("Stoped");
            Assert.Equal("0 Days 0 Hours 0 Minutes", GameFixture.Ui(() => GameFixture.Find("lblTime").Text));
            // Stop shows time zero and puts both material inputs at 10000.
            Assert.Equal(new decimal[] { 10000, 10000 }, GameFixture.Ui(() => new[] { ((NumericUpDown)GameFixture.Find("nudP1")).Value, ((NumericUpDown)GameFixture.Find("nudP2")).Value }));
        }
    }

    [Fact]
    public void Milestones_AndEvery50Ticks_TheStatusReachEveryClient()
    {
        game.Restart(false);
        using (Player first = new Player())
        using (Player second = new Player())
        {
            // Only milestones logged after both players connected are expected; Tick(5000) runs to
            // the game's end at 4800.
            int from = game.Log.Count;
            GameFixture.Tick(5000);
            List<string> expected = game.Log.Skip(from).Select(m => m.Split(' ')[1]).ToList();
            Assert.Contains("OneWeekPassed", expected);
            Assert.Contains("GameOver", expected);
            // Keys left out of the comparison: connection, user list and per-50-tick messages,
            // including OneSecond, which GameFixture does not log.
            string[] others = { "InitData", "OneSecond", "Register", "Users" };
            foreach (Player player in new[] { first, second })
            {
                GameFixture.Wait(() => player.Messages.Count(m => !others.Contains(m.FromJason<JSonObject>().Key)) >= expected.Count, 20000);
                List<MileStoneMessage> milestones = player.Messages.Select(m => m.FromJason<MileStoneMessage>()).Where(m => !others.Contains(m.Key)).ToList();
                Assert.Equal(expected, milestones.Select(m => m.Key).ToList());
                // Each AfterProduced message carries a running ProductsNumber from 1 up to the
                // number of sales logged.
                Assert.Equal(Enumerable.Range(1, game.Count("AfterProduced")), milestones.Where(m => m.Key == "AfterProduced").Select(m => m.ProductsNumber));
                MileStoneMessage over = milestones.Last();
                Assert.Contains("\"P1_U\":", player.Messages.Last(m => m.Contains("\"GameOver\"")));
                Assert.Equal(GameFixture.Ui(() => Account.Money), over.MoneyRemaining);
                Assert.Equal(Tools.Salary * 2, over.Salary);
                // Product1Unsold is the parts made minus those still held in RemainP1 and those
                // sold.
                Assert.Equal(GameFixture.Ui(() => Product1.ProductsNumber - Product1.RemainP1.Count - Account.SaledP1), over.Product1Unsold);

                // Each player gets one InitData on connecting and then one every 50 ticks: 1 +
                // 4800 / 50 = 97, beside 96 OneSecond messages.
                GameFixture.Wait(() => player.All<InitData>("InitData").Count == 1 + 4800 / 50, 20000);
                Assert.Equal(4800 / 50, player.All<InstantMessage>("OneSecond").Count);
                Assert.Equal(GameFixture.Ui(() => TimeControl.Instance.Trace), player.All<InitData>("InitData").Last().Trace);
                Assert.Contains("\"M_R\":", player.Messages.Last(m => m.Contains("\"OneSecond\"")));
            }
        }
    }

    [Fact]
    public void ChoosingAnAddress_MovesTheLinkThere()
    {
        using (Player before = new Player())
        {
            GameFixture.Ui(delegate
            {
                ComboBox servers = (ComboBox)GameFixture.Find("cmbServer");
                // Adds the loopback address to the list when missing; selecting it makes the link
                // drop the existing connection, and GameFixture.Dispose later sets
                // Communicator.Server back to localhost.
                if (!servers.Items.Contains("127.0.0.1")) servers.Items.Add("127.0.0.1");
                servers.SelectedItem = "127.0.0.1";
            });
            GameFixture.Wait(() => !before.Alive, 10000);
        }
        // A new player on that address still gets InitData, so the link listens again.
        using (Player after = new Player())
        {
            after.Next<InitData>("InitData");
        }
    }
}
