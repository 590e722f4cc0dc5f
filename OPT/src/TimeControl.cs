/*
 * Singleton simulation clock. A WinForms timer, 1000 ms by default, calls GoOneSecond on each
 * tick, and that advances TotalTime by one. Start resets the machines, products, subassemblies,
 * account and clock unless it is resuming from a pause, and in automatic mode it starts the first
 * jobs. Each tick samples money into Trace, settles salary and sales at 2400 and 4800, ends the
 * game at 4800, and in automatic mode moves a Step schedule that switches machine jobs at
 * production counts. Events pass their own name as sender.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using System.Windows.Forms;



namespace OPT

{
    class TimeControl

    {

        #region event handler

        #region one second

        /// <summary>
        /// Raised last in every tick, so handlers see the updated TotalTime and the schedule
        /// already applied.
        /// </summary>
        public event EventHandler OneSecond;

        #endregion One second



        #region one week

        /// <summary>
        /// Raised once per run, when TotalTime reaches 2400.
        /// </summary>
        public event EventHandler OneWeekPassed;

        #endregion One week



        #region game over

        public event EventHandler GameOver;

        #endregion game over



        #region Controller Started

        public event EventHandler Started;

        #endregion Controller Started



        #region Controller Paused

        public event EventHandler Paused;

        #endregion Controller Paused



        #region Controller Stoped

        public event EventHandler Stoped;

        #endregion Controller Stoped



        #region Exception Occured

        /// <summary>
        /// The sender is the caught Exception itself, not a name string.
        /// </summary>
        public event EventHandler ExceptionOccured;

        #endregion Exception Occured

        #endregion event handler



        #region singleton auto

        static TimeControl _Instance = null;



        /// <summary>
        /// The timer is created stopped; Start starts it.
        /// </summary>
        private TimeControl()

        {

            Trigger = new Timer();

            Trigger.Interval = 1000;

            Trigger.Tick += new EventHandler(Trigger_Tick);

        }



        public static TimeControl Instance

        {

            get { if (_Instance == null) _Instance = new TimeControl(); return _Instance; }

      }

        #endregion singleton auto



        #region members



        #region _TotalTime

        /// <summary>
        /// Counts ticks since the last reset. GetTime reads the count as minutes, with 480 to a
        /// day.
        /// </summary>
        int _TotalTime = 0;

        public int TotalTime

        {

            get { return _TotalTime; }

  }

        #endregion _TotalTime



        /// <summary>
        /// Current stage of the automatic schedule. Exact == tests are reliable because only the
        /// literals 1, 1.5, 2 up to 5 are ever assigned, and each of them is exactly representable.
        /// </summary>
        double Step = 1;



        /// <summary>
        /// For example, at TotalTime 1000 this returns 3800.
        /// </summary>
        public int TimeRemain()

        {

            return 4800 - _TotalTime;

        }



        #region timer

        Timer Trigger = null;

        #endregion timer



        public int ShiftedTime

        {

            get

            {

                // For example, TotalTime 0 gives 100.
                return _TotalTime + 100;

            }

  }



        #region trace

        /// <summary>
        /// Money divided by 10 and converted to int, one sample each time it is recorded. Trace
        /// returns a copy, so callers cannot change this list.
        /// </summary>
        List<int> _Trace = new List<int>();



        public int[] Trace

        {

            get { return _Trace.ToArray(); }

        }

        #endregion trace

        #endregion members



        #region methods

        #region Start

        /// <summary>
        /// A fresh start resets everything and raises Started. Resuming from a pause only clears
        /// the flag, so TotalTime and Step carry on and no event is raised. The timer is started in
        /// both cases.
        /// </summary>
        public void Start()

        {

            if (!Tools.IsPaused)

            {

                _Trace.Clear();

                PinkMachine.Instance.Refresh();

  GreenMachine.Instance.Refresh();

  YellowMachine.Instance.Refresh();

  Product.Refresh();

  Product1.Refresh();

  Subassembly.Refresh();

  Account.Refresh();



                this.Refresh();

                

                // Starts the jobs that Step 1 of the schedule in GoOneSecond expects to be
                // running.
                if (!Tools.IsManual)

                {

                    PinkMachine.Instance.StartP1();

                    GreenMachine.Instance.StartStep1();

                    YellowMachine.Instance.Start();



                }

                



                if (Started != null) Started("Started", null);

            }

            else

            {

                Tools.IsPaused = false;

  }

            Trigger.Start();

        }

        #endregion Start



        #region Pause

        /// <summary>
        /// Does nothing when already paused, so Paused is raised at most once per pause.
        /// </summary>
        public void Pause()

        {

            if (!Tools.IsPaused)

            {

                Tools.IsPaused = true;

  Trigger.Stop();



                if (Paused != null) Paused("Paused", null);

            }

        }

        #endregion Pause



        #region Stop

        /// <summary>
        /// Always does a full reset and clears the pause flag, so the next Start takes the
        /// full-reset path.
        /// </summary>
        public void Stop()

        {

            Trigger.Stop();

            Tools.IsPaused = false;

            _Trace.Clear();

            PinkMachine.Instance.Refresh();

  GreenMachine.Instance.Refresh();

  YellowMachine.Instance.Refresh();

  Product.Refresh();

  Product1.Refresh();

  Subassembly.Refresh();

  Account.Refresh();



            this.Refresh();

            if (Stoped != null) Stoped("Stoped", null);

        }

        #endregion Stop



        #region SetTimerInterval

        /// <summary>
        /// Sets the real-time length of a tick; for example, 500 gives two ticks per real second.
        /// </summary>
        public void SetTimerInterval(int milliseconds)

        {

            Trigger.Interval = milliseconds;

        }

        #endregion SetTimerInterval





        #region Trigger_Tick

        /// <summary>
        /// Any exception, including running out of money, stops the timer. IsPaused is not set, so
        /// a later Start does a full reset.
        /// </summary>
        void Trigger_Tick(object sender, EventArgs e)

        {

            try

            {

                GoOneSecond();

            }

            catch (Exception ex)

            {

                Trigger.Stop();

                if (ExceptionOccured != null) ExceptionOccured(ex, null);

            }

        }

        #endregion Trigger_Tick



        #region GoOneSecond

        void GoOneSecond()

        {

            // Incremented first, so the first tick handles TotalTime 1.
            _TotalTime++;

            // 2400 and 4800 are multiples of 40, so at those ticks Trace gets one sample here
            // before settlement and another one after it.
            if (_TotalTime % 40 == 0)

            {

                _Trace.Add(Convert.ToInt32((Account.Money) / 10));

            }

            if (_TotalTime == 2400)

            {

                Account.PaySalary();

                Account.SaleP1s();

                Account.SaleP2s();

                _Trace.Add(Convert.ToInt32((Account.Money) / 10));

                if (OneWeekPassed != null) OneWeekPassed("OneWeekPassed", null);

            }

            if (_TotalTime == 4800)

            {

                Account.PaySalary();

                Account.SaleP1s();

                Account.SaleP2s();

                // The timer stops, but the rest of this tick still runs, including the money check
                // and OneSecond.
                Trigger.Stop();

                _Trace.Add(Convert.ToInt32((Account.Money) / 10));

                if (GameOver != null) GameOver("GameOver", null);

            }



            // Checked after any settlement in this tick. The exception is caught by Trigger_Tick.
            if (Account.Money < 0)

            {

                throw new Exception("You are out of money: " + Account.Money.ToString("F2"));

  }



            if (!Tools.IsManual)

            {



            // Green reaching 33 of P2 switches green to Step3; pink reaching 33 of P1 then
            // switches pink to P2. Pink reaching 33 of P2 restarts P1, and green reaching 33 of P2
            // restarts Step1. The same cycle then runs with 21 until Step is 5, where no branch
            // matches. Because the checks run in sequence, several stages can pass in one tick if
            // their counts already match.
            if (Step == 1 && GreenMachine.Instance.ProducedP2 == 33)

            {

                GreenMachine.Instance.StartStep3();

  Step = 1.5;

            }



            if (Step == 1.5 && PinkMachine.Instance.ProducedP1 == 33)

            {

                PinkMachine.Instance.StartP2();

  Step = 2;

  }



            if (Step == 2 && PinkMachine.Instance.ProducedP2 == 33)

            {

                PinkMachine.Instance.StartP1();

  Step = 2.5;

            }



            if (Step == 2.5 && GreenMachine.Instance.ProducedP2 == 33)

            {

                GreenMachine.Instance.StartStep1();

  Step = 3;

            }



            if (Step == 3 && GreenMachine.Instance.ProducedP2 == 21)

            {

                GreenMachine.Instance.StartStep3();

  Step = 3.5;

            }



            if (Step == 3.5 && PinkMachine.Instance.ProducedP1 == 21)

            {

                PinkMachine.Instance.StartP2();

  Step = 4;

            }



            if (Step == 4 && PinkMachine.Instance.ProducedP2 == 21)

            {

                PinkMachine.Instance.StartP1();

  Step = 5;

            }

            }



            if (OneSecond != null) OneSecond("OneSecond", null);

        }

        #endregion GoOneSecond







        #region Refresh

        /// <summary>
        /// Resets only the clock and the schedule stage; Start and Stop clear Trace separately.
        /// </summary>
        public void Refresh()

        {

            _TotalTime = 0;

            Step = 1;

  }

        #endregion Refresh







        #region GetTime

        /// <summary>
        /// For example, 1234 gives d = 2 and t = 274, then h = 4 and m = 34, so the result is "2
        /// Days 4 Hours 34 Minutes".
        /// </summary>
        public string GetTime()

        {

            int t = 0;

            int d = _TotalTime / 480;

            t = _TotalTime - d * 480;

            int h = t / 60;

            t = t - h * 60;

            int m = t;

            return d.ToString() + " Days " + h.ToString() + " Hours " + m.ToString() + " Minutes";

        }

        #endregion GetTime



        #region GetBrifTime

        /// <summary>
        /// Same split as GetTime, with no zero padding; for example, 1205 gives "2-4:5".
        /// </summary>
        public string GetBrifTime()

        {

            int t = 0;

            int d = _TotalTime / 480;

            t = _TotalTime - d * 480;

            int h = t / 60;

            t = t - h * 60;

            int m = t;

            return d.ToString() + "-" + h.ToString() + ":" + m.ToString();

        }

        #endregion GetBrifTime

        #endregion methods

    }

}
