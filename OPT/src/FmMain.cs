/*
 * Runs the game's main window. It wires the shared TimeControl clock's events to the cash chart,
 * time label, result and notices, and turns button, radio, spinner and server-list changes into
 * ClientInstruction values. Every instruction, whether it comes from the window or from elsewhere
 * through the static Instance, goes through AcceptClientInstruction. That method moves to the UI
 * thread, applies the instruction to Tools, TimeControl or Account, then copies the game's state
 * back into the controls. The copy-back can raise those controls' own change events, which then
 * send back the value the game already holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPT.Controls;

namespace OPT
{
    /// <summary>
    /// The main window: the production line A to E, the cash chart, the result and the notices,
    /// and the buttons that steer the clock the same way a player's instructions do.
    /// </summary>
    public partial class FmMain : Form
    {
        /// <summary>
        /// Set by the constructor, so it is null until a window has been built; each later FmMain
        /// replaces it.
        /// </summary>
        private static FmMain _Instance = null;
        public static FmMain Instance
        {
            get { return _Instance; }
        }

        public FmMain()
        {
            InitializeComponent();
            _Instance = this;
            // Adding items selects none, so no link starts until the user picks a server.
            cmbServer.Items.AddRange(Communicator.ServerList);

            // Unlike AcceptClientInstruction, these handlers touch controls directly, without
            // Invoke.
            TimeControl.Instance.OneSecond += new EventHandler(Instance_OneSecond);
            TimeControl.Instance.Stoped += new EventHandler(Instance_Reset);
            TimeControl.Instance.OneWeekPassed += new EventHandler(Instance_OneWeekPassed);
            TimeControl.Instance.GameOver += new EventHandler(Instance_GameOver);
            TimeControl.Instance.ExceptionOccured += new EventHandler(Instance_ExceptionOccured);
        }

        /// <summary>
        /// Carries out a player's or the window's own instruction on the window's thread.
        /// </summary>
        public void AcceptClientInstruction(ClientInstruction instruction)
        {
            // Invoke waits until the UI thread has run the instruction, so a caller on another
            // thread sees its effects on return.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<ClientInstruction>(AcceptClientInstruction), instruction);
                return;
            }
            switch (instruction.Type)
            {
                case InstructionType.Auto: Tools.IsManual = false; break;
                case InstructionType.Manual: Tools.IsManual = true; break;
                // A Start that is not a resume from pause first clears the chart and hides the
                // result, as the Stoped event does, and only then runs the clock.
                case InstructionType.Start: if (!Tools.IsPaused) Instance_Reset(this, EventArgs.Empty); TimeControl.Instance.Start(); break;
                case InstructionType.Pause: TimeControl.Instance.Pause(); break;
                case InstructionType.Stop: TimeControl.Instance.Stop(); break;
                // Setting nudSpeed raises ValueChanged only when the number differs from what the
                // spinner shows, and that event re-sends the same interval.
                case InstructionType.Timer: TimeControl.Instance.SetTimerInterval(instruction.Number); nudSpeed.Value = instruction.Number; break;
                case InstructionType.InputP1: Account.BookMaterial1 = instruction.Number; break;
                case InstructionType.InputP2: Account.BookMaterial2 = instruction.Number; break;
            }
            // Show what the game now holds; a field that changes here only hands the game its own value back.
            lblTime.Text = TimeControl.Instance.GetTime();
            (Tools.IsManual ? rbManual : rbAuto).Checked = true;
            // These spinners accept 0 to 10000, so the values held by Account must lie in that
            // range when they are copied back.
            nudP1.Value = Account.BookMaterial1;
            nudP2.Value = Account.BookMaterial2;
        }

        private void AcceptClientInstruction(InstructionType type, decimal number)
        {
            ClientInstruction instruction = new ClientInstruction(type);
            // Convert.ToInt32 rounds any fraction to the nearest whole number, with halves going
            // to the even one (2.5 becomes 2).
            instruction.Number = Convert.ToInt32(number);
            AcceptClientInstruction(instruction);
        }

        private void ShowInformation(String AMessage, InformationLevel ALevel)
        {
            // The notice carries GetBrifTime's stamp and is placed 30 pixels in from the window's
            // right edge, 20 below the top of the information panel.
            Information.ShowInformation(this, pnlInformation, TimeControl.Instance.GetBrifTime(), AMessage, ALevel,
                new Point(this.ClientSize.Width - 30, pnlInformation.Top + 20));
        }

        private void Instance_OneSecond(object sender, EventArgs e)
        {
            money.Go();
            lblTime.Text = TimeControl.Instance.GetTime();
        }

        private void Instance_Reset(object sender, EventArgs e)
        {
            money.Reset();
            result.Visible = false;
        }

        private void Instance_OneWeekPassed(object sender, EventArgs e)
        {
            ShowInformation("One week passed: wages paid, cash $" + Account.Money.ToString("F2"), InformationLevel.Normal);
        }

        private void Instance_GameOver(object sender, EventArgs e)
        {
            // Only game over passes true; the per-second tick calls Go() with no argument.
            money.Go(true);
            result.SetResult(Account.Money);
            ShowInformation("Game over: cash $" + Account.Money.ToString("F2"), InformationLevel.Normal);
        }

        /// <summary>
        /// The sender is the exception that stopped the clock.
        /// </summary>
        private void Instance_ExceptionOccured(object sender, EventArgs e)
        {
            // Unlike game over, this path does not advance the chart a final time before setting
            // the result.
            ShowInformation(((Exception)sender).Message, InformationLevel.Importance);
            result.SetResult(Account.Money);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            AcceptClientInstruction(new ClientInstruction(InstructionType.Start));
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            AcceptClientInstruction(new ClientInstruction(InstructionType.Pause));
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            AcceptClientInstruction(new ClientInstruction(InstructionType.Stop));
        }

        private void rbMode_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one radio button unchecks the other, which raises CheckedChanged on both;
            // only the newly checked one sends an instruction.
            if (((RadioButton)sender).Checked)
                AcceptClientInstruction(new ClientInstruction(sender == rbAuto ? InstructionType.Auto : InstructionType.Manual));
        }

        private void nudSpeed_ValueChanged(object sender, EventArgs e)
        {
            AcceptClientInstruction(InstructionType.Timer, nudSpeed.Value);
        }

        private void nudP1_ValueChanged(object sender, EventArgs e)
        {
            AcceptClientInstruction(InstructionType.InputP1, nudP1.Value);
        }

        private void nudP2_ValueChanged(object sender, EventArgs e)
        {
            AcceptClientInstruction(InstructionType.InputP2, nudP2.Value);
        }

        /// <summary>
        /// Moves the player link to the chosen address.
        /// </summary>
        private void cmbServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The server is set before Start, so Start finds the new entry already in place.
            Communicator.Server = cmbServer.Text;
            Communicator.Start();
        }
    }
}
