/*
 * Runs a WebSocket server on port 8181 that sends simulation events to connected clients and
 * routes the instructions they send back. The static constructor subscribes to events on the three
 * machine singletons and TimeControl, so each one is broadcast as a milestone message. Every 50
 * ticks, an instant message and fresh init data also go to all clients. Incoming JSON becomes a
 * ClientInstruction: private messages are forwarded to one client, registrations update Users and
 * rebroadcast the online list, and other kinds go to the main form. Start creates the server
 * lazily and both send helpers call it first, so assigning Server closes the server and the next
 * send rebuilds it on the new host.
 */
using WillSocket;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using System;

namespace OPT
{
    class Communicator
    {
        static DateTime LastSendTime = DateTime.Now;
        /// <summary>
        /// Stays null until Start runs, and is set back to null when Server is assigned.
        /// </summary>
        static WillSocket.WebSocketServer _Communicator = null;
        static string _Server = "localhost";
        static public string Server
        {
            get
            {
                return _Server;
            }
            // Closes the running server and clears the reference so the next Start binds to the
            // new host. If Close throws, the error is swallowed and the old reference is kept.
            set
            {
                _Server = value;
                if (_Communicator != null)
                {
                    try
                    {
                        _Communicator.Close();
                        _Communicator = null;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the local host name and returns each of its addresses as text, IPv4 and IPv6
        /// alike.
        /// </summary>
        static public string[] ServerList
        {
            get
            {
                return Dns.GetHostAddresses(Dns.GetHostName()).Select(ip =>
                {
                    return ip.ToString();
                }).ToArray<string>();
            }
        }

        /// <summary>
        /// Maps a connection token to the name that client registered. The name stays an empty
        /// string until a Register instruction arrives.
        /// </summary>
        static Dictionary<string, string> Users = new Dictionary<string, string>();
        static public void Start()
        {
            if (_Communicator == null)
            {
                // The location passed as the third argument is built from _Server, so the port
                // 8181 appears both here and in the first argument.
                _Communicator = new WebSocketServer(8181, "null", "ws://" + _Server + ":8181");
                _Communicator.Connected += new EventHandler<ClientHandshake>(_Communicator_Connected);
                _Communicator.Disconnected += new EventHandler(_Communicator_Disconnected);
                _Communicator.ClientDataReceived += new ClientDataHandler(_Communicator_ClientDataReceived);
                _Communicator.Start();
            }
        }

        static void _Communicator_ClientDataReceived(string data)
        {
            try
            {
                // A parse failure, or any exception in the branches below, ends in the outer catch
                // and is only written to the console.
                var instruction = data.FromJason<ClientInstruction>();
                switch (instruction.Type)
                {
                    case InstructionType.Private:
                        {
                            var pm = new PrivateMessage();
                            pm.Message = instruction.Notice;
                            pm.Sender = instruction.Sender;
                            // To is the recipient's token. The forwarded message carries only the
                            // text and the sender.
                            _Communicator.SendToOne(instruction.To, pm.ToJason());
                            break;
                        }
                    case InstructionType.Register:
                        {
                            try
                            {
                                // The indexer is used, so registering again overwrites the name
                                // instead of throwing on a duplicate key.
                                Users[instruction.Sender] = instruction.Notice;
                                SendUserInfo();
                            }
                            catch(Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                            break;
                        }
                    default:
                        {
                            // Kinds other than Private and Register are handed to the main form
                            // only when its instance exists; otherwise they are dropped.
                            if (FmMain.Instance != null)
                                FmMain.Instance.AcceptClientInstruction(instruction);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The sender is the connection token. Tokens not in Users are ignored, so they cause no
        /// broadcast.
        /// </summary>
        static void _Communicator_Disconnected(object sender, EventArgs e)
        {
            var token = sender as string;
            if (!Users.ContainsKey(token))
                return;

            Users.Remove(token);
            SendUserInfo();            
            Console.WriteLine("--- disconnected ---");
        }

        /// <summary>
        /// The RegisterMessage with the token is sent on every connect, even for a known token.
        /// Only a new token is added with an empty name and sent InitData. The online list goes out
        /// later, when that client registers.
        /// </summary>
        static void _Communicator_Connected(object sender, ClientHandshake e)
        {
            var token = sender as string;
            var register = new RegisterMessage(token);
            SendToSingle(token,register.ToJason());
            if (Users.ContainsKey(token))
                return;
            Users.Add(token, "");
            var initData = new InitData();
            SendToSingle(token, initData.ToJason());
            Console.WriteLine("--- connected ---");
        }

        static void SendUserInfo()
        {
            // With no users, no list is broadcast at all.
            if (Users.Keys.Count == 0)
                return;
            // Keys and Values of an unchanged Dictionary enumerate in matching order, so index i
            // of both arrays pairs a token with its name.
            var onlineUsers = new OnlineUsers(Users.Keys.ToArray<string>(), Users.Values.ToArray<string>());
            SendToAll(onlineUsers.ToJason());
        }

        /// <summary>
        /// Calls Start first so a send works before any explicit start and after Server has been
        /// reset.
        /// </summary>
        static void SendToSingle(string token, string message)
        {
            Start();
            _Communicator.SendToOne(token, message);
        }

        static void SendToAll(string message)
        {
            Start();
            _Communicator.SendToAll(message);
        }

        /// <summary>
        /// Runs once, before Communicator is first used. Reading each Instance here also creates
        /// those singletons. Every listed event goes to MilestoneEvent except OneSecond, which goes
        /// to Instance_OneSecond.
        /// </summary>
        static Communicator()
        {
            PinkMachine.Instance.AfterP1Setup += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.AfterP2Setup += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.BeginP1Produce += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.AfterP1Produced += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.BeginP2Produce += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.AfterP2Produced += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.BeginP1Setup += new EventHandler(MilestoneEvent);
            PinkMachine.Instance.BeginP2Setup += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.AfterStep1Setup += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.AfterStep3Setup += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.BeginStep1Produce += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.AfterStep1Produced += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.BeginStep3Produce += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.AfterStep3Produced += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.BeginStep1Setup += new EventHandler(MilestoneEvent);
            GreenMachine.Instance.BeginStep3Setup += new EventHandler(MilestoneEvent);
            YellowMachine.Instance.AfterSetup += new EventHandler(MilestoneEvent);
            YellowMachine.Instance.AfterProduced += new EventHandler(MilestoneEvent);
            YellowMachine.Instance.BeginProduce += new EventHandler(MilestoneEvent);
            YellowMachine.Instance.BeginSetup += new EventHandler(MilestoneEvent);
            TimeControl.Instance.OneWeekPassed += new EventHandler(MilestoneEvent);
            TimeControl.Instance.GameOver += new EventHandler(MilestoneEvent);
            TimeControl.Instance.OneSecond += new EventHandler(Instance_OneSecond);
            TimeControl.Instance.Paused += new EventHandler(MilestoneEvent);
            TimeControl.Instance.Stoped += new EventHandler(MilestoneEvent);
            TimeControl.Instance.Started += new EventHandler(MilestoneEvent);
        }

        /// <summary>
        /// The sender is the name the raiser passes; for example, TimeControl.Pause passes
        /// "Paused", so the message carries "Paused".
        /// </summary>
        static void MilestoneEvent(object sender, EventArgs e)
        {
           var im = new MileStoneMessage(sender.ToString());
           SendToAll(im.ToJason());
        }

        static void Instance_OneSecond(object sender, EventArgs e)
        {
            // OneSecond fires after TotalTime has been incremented, so the messages go out at
            // ticks 50, 100, 150 and so on. After a reset, the count starts again from 0.
            if (TimeControl.Instance.TotalTime % 50 == 0)
            {
                var im = new InstantMessage(sender.ToString());
                SendToAll(im.ToJason());

                var initData = new InitData();
                SendToAll(initData.ToJason());
            }
        }
    }
}
