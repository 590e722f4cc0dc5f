/*
 * Defines the JSON messages as data contracts, each one a JSonObject. Its Key names the message
 * kind, and its X and Trace are stamped from TimeControl.Instance when it is built. InstantMessage
 * and MileStoneMessage copy the static game state held by Product, Product1, Subassembly, Account
 * and Tools at construction, so the moment they are created decides what they report. Only
 * properties marked DataMember are serialized: under their Name where one is given, otherwise
 * under the property name.
 */
using System.Linq;
using System.Runtime.Serialization;
namespace OPT
{
    /// <summary>
    /// Base of every message here. Derived constructors choose the Key. The base constructor fills
    /// X and Trace before any derived constructor body runs, so a derived class can overwrite them,
    /// as InitData does.
    /// </summary>
    [DataContract]
    public class JSonObject
    {
        private string key;

        /// <summary>
        /// Holds the kind chosen by the derived constructor: "InitData", "Users", "Private",
        /// "Register", or the notice text passed to the snapshot messages.
        /// </summary>
        [DataMember]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        private int x;

        [DataMember]
        public int X
        {
            get { return x; }
            set { x = value; }
        }
        private int[] trace;

        [DataMember]
        public int[] Trace
        {
            get { return trace; }
            set { trace = value; }
        }

        /// <summary>
        /// A data contract serializer does not run this constructor when it reads a message back,
        /// so received X and Trace values are the sender's, not fresh ones.
        /// </summary>
        public JSonObject(string key)
        {
            this.Key = key;
            // The shifted time is read once, here, so a message built early and sent later still
            // carries the earlier value.
            this.X = TimeControl.Instance.ShiftedTime;
            // Each message gets its own new default array, which InitData replaces.
            this.Trace = new int[] { 150 };
        }
    }



    [DataContract]
    public class InitData : JSonObject
    {
        public InitData() : base("InitData")
        {
            // This runs after the base constructor, so it overrides the default trace with the one
            // TimeControl holds at that moment.
            this.Trace = TimeControl.Instance.Trace;
        }

    }


    [DataContract]
    public class OnlineUsers : JSonObject
    {
       
        private string[] keys;

        [DataMember]
        public string[] Keys
        {
            get { return keys; }
            set { keys = value; }
        }
        private string[] names;

        [DataMember]
        public string[] Names
        {
            get { return names; }
            set { names = value; }
        }

        /// <summary>
        /// Parameterless form that leaves Keys and Names null.
        /// </summary>
        public OnlineUsers()
            : base("Users")
        {

        }

        /// <summary>
        /// Both arrays are stored as passed, by reference, without copying.
        /// </summary>
        public OnlineUsers(string[] keys, string[] names)
            : base("Users")
        {
            this.Keys = keys;
            this.Names = names;
        }
    }

    [DataContract]
    public class PrivateMessage : JSonObject
    {
        /// <summary>
        /// Sender and Message start null and are set by the caller after construction.
        /// </summary>
        public PrivateMessage() : base("Private")
        {

        }
        private string sender;

        [DataMember]
        public string Sender
        {
            get { return sender; }
            set { sender = value; }
        }
        private string message;

        [DataMember]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }

    [DataContract]
    public class RegisterMessage : JSonObject
    {
        public RegisterMessage():base("Register")
        { 
        }
        /// <summary>
        /// Sets the backing field directly, which has the same effect as assigning Token.
        /// </summary>
        public RegisterMessage(string token) : base("Register")
        {
            this.token = token;
        }
        private string token;

        [DataMember]
        public string Token
        {
            get { return token; }
            set { token = value; }
        }
    }

    

    /// <summary>
    /// save the instant info
    /// </summary>
    [DataContract]
    public class InstantMessage : JSonObject
    {

        /// <summary>
        /// product remaining number
        /// </summary>
        private int p_r;

        /// <summary>
        /// MileStoneMessage uses the same short wire names, such as "P_R", "P1_N", "M_R" and "T_P",
        /// so the fields the two messages share serialize under the same names.
        /// </summary>
        [DataMember(Name = "P_R")]
        public int ProductsRemaining
        {
            get { return p_r; }
            set { p_r = value; }
        }
        /// <summary>
        /// product number
        /// </summary>
        private int p_n;

        [DataMember(Name = "P_N")]
        public int ProductsNumber
        {
            get { return p_n; }
            set { p_n = value; }
        }
        /// <summary>
        /// product 1 remaining
        /// </summary>
        private int p1_r;

        [DataMember(Name = "P1_R")]
        public int Product1Remaining
        {
            get { return p1_r; }
            set { p1_r = value; }
        }
        /// <summary>
        /// product 1 number
        /// </summary>
        private int p1_n;

        [DataMember(Name = "P1_N")]
        public int Product1Number
        {
            get { return p1_n; }
            set { p1_n = value; }
        }
        /// <summary>
        /// product 2 remaining
        /// </summary>
        private int p2_r;

        [DataMember(Name = "P2_R")]
        public int Product2Remaining
        {
            get { return p2_r; }
            set { p2_r = value; }
        }
        /// <summary>
        /// product 2 number
        /// </summary>
        private int p2_n;

        [DataMember(Name = "P2_N")]
        public int Product2Number
        {
            get { return p2_n; }
            set { p2_n = value; }
        }
        /// <summary>
        /// money remaining for the team
        /// </summary>
        private decimal m_r;

        [DataMember(Name = "M_R")]
        public decimal MoneyRemaining
        {
            get { return m_r; }
            set { m_r = value; }
        }
        private string t_p;

        [DataMember(Name = "T_P")]
        public string Timestamp
        {
            get { return t_p; }
            set { t_p = value; }
        }
        private int m1_b;

        [DataMember(Name = "M1_B")]
        public int Material1Booked
        {
            get { return m1_b; }
            set { m1_b = value; }
        }
        private int m2_b;

        [DataMember(Name = "M2_B")]
        public int Material2Booked
        {
            get { return m2_b; }
            set { m2_b = value; }
        }

        private int p2_s1;

        [DataMember(Name = "P2_S1")]
        public int Product2Step1Count
        {
            get { return p2_s1; }
            set { p2_s1 = value; }
        }
        private int p2_s2;

        [DataMember(Name = "P2_S2")]
        public int Product2Step2Count
        {
            get { return p2_s2; }
            set { p2_s2 = value; }
        }

        /// <summary>
        /// Chains with an empty notice, so it still takes a full snapshot of the current state.
        /// </summary>
        public InstantMessage()
            : this("")
        { 
        
        }
        /// <summary>
        /// The notice becomes the Key. Product.RemainP is read as a plain number, while the product
        /// 1 and product 2 remainders are the Count of their collections.
        /// </summary>
        public InstantMessage(string notice)
                    : base(notice)
        {
            this.ProductsRemaining = Product.RemainP;
            this.ProductsNumber = Product.ProductsNumber;
            this.Product1Remaining = Product1.RemainP1.Count;
            this.Product1Number = Product1.ProductsNumber;
            this.Product2Remaining = Subassembly.RemainP2.Count;
            this.Product2Number = Subassembly.ProductsNumber;
            this.MoneyRemaining = Account.Money;
            this.Timestamp = TimeControl.Instance.GetTime();

            this.Material1Booked = Account.BookMaterial1;
            this.Material2Booked = Account.BookMaterial2;
            this.Product2Step1Count = Subassembly.GetStep1Count();
            this.Product2Step2Count = Subassembly.GetStep2Count();
        }
    }

    [DataContract]
    public class MileStoneMessage : JSonObject
    {


        private int p_n;

        [DataMember(Name = "P_N")]
        public int ProductsNumber
        {
            get { return p_n; }
            set { p_n = value; }
        }
        private int p_r;

        [DataMember(Name = "P_R")]
        public int ProductsRemaining
        {
            get { return p_r; }
            set { p_r = value; }
        }
        private int p_s;

        [DataMember(Name = "P_S")]
        public int ProductsSold
        {
            get { return p_s; }
            set { p_s = value; }
        }
        private decimal p_sr;

        [DataMember(Name = "P_SR")]
        public decimal ProductsSalesValue
        {
            get { return p_sr; }
            set { p_sr = value; }
        }
        private int p2_n;

        [DataMember(Name = "P2_N")]
        public int Product2Number
        {
            get { return p2_n; }
            set { p2_n = value; }
        }
        private int p2_r;

        [DataMember(Name = "P2_R")]
        public int Product2Remaining
        {
            get { return p2_r; }
            set { p2_r = value; }
        }
        private int p2_s;

        [DataMember(Name = "P2_S")]
        public int Product2Sold
        {
            get { return p2_s; }
            set { p2_s = value; }
        }
        private int p2_u;

        [DataMember(Name = "P2_U")]
        public int Product2Unsold
        {
            get { return p2_u; }
            set { p2_u = value; }
        }
        private decimal p2_sr;

        [DataMember(Name = "P2_SR")]
        public decimal Product2SalesValue
        {
            get { return p2_sr; }
            set { p2_sr = value; }
        }

        private int p1_n;

        [DataMember(Name = "P1_N")]
        public int Product1Number
        {
            get { return p1_n; }
            set { p1_n = value; }
        }
        private int p1_r;

        [DataMember(Name = "P1_R")]
        public int Product1Remaining
        {
            get { return p1_r; }
            set { p1_r = value; }
        }
        private int p1_s;

        [DataMember(Name = "P1_S")]
        public int Product1Sold
        {
            get { return p1_s; }
            set { p1_s = value; }
        }
        private int p1_u;

        [DataMember(Name = "P1_U")]
        public int Product1Unsold
        {
            get { return p1_u; }
            set { p1_u = value; }
        }
        private decimal p1_sr;

        [DataMember(Name = "P1_SR")]
        public decimal Product1SalesValue
        {
            get { return p1_sr; }
            set { p1_sr = value; }
        }
        private decimal salary;

        [DataMember]
        public decimal Salary
        {
            get { return salary; }
            set { salary = value; }
        }
        private decimal mCost;

        [DataMember]
        public decimal MCost
        {
            get { return mCost; }
            set { mCost = value; }
        }
        private decimal m_r;

        [DataMember(Name = "M_R")]
        public decimal MoneyRemaining
        {
            get { return m_r; }
            set { m_r = value; }
        }
        private string t_p;

        [DataMember(Name = "T_P")]
        public string Timestamp
        {
            get { return t_p; }
            set { t_p = value; }
        }

        public MileStoneMessage()
            : this("")
        { 
        
        }

        /// <summary>
        /// Totals are derived from static state at construction. Products sold comes from built
        /// minus remaining, while the product 1 and product 2 sold figures come from Account's
        /// counters.
        /// </summary>
        public MileStoneMessage(string notice)
            
            : base(notice)
        {
            this.ProductsNumber = Product.ProductsNumber;
            this.ProductsRemaining = Product.RemainP;
            this.ProductsSold = Product.ProductsNumber - Product.RemainP;
            // Example: with 10 built, 3 remaining and PPrice 60, ProductsSold is 7 and the sales
            // value is 420.
            this.ProductsSalesValue = Tools.PPrice * (Product.ProductsNumber - Product.RemainP);
            this.Product2Number = Subassembly.ProductsNumber;
            this.Product2Remaining = Subassembly.RemainP2.Count;
            this.Product2Sold = Account.SaledP2;
            // Unsold product 2 is built minus remaining minus sold, clamped at 0. Example: 8
            // built, 2 remaining and 4 sold give 2; with 7 sold, the raw value -1 becomes 0.
            this.Product2Unsold = ((Subassembly.ProductsNumber - Subassembly.RemainP2.Count) - Account.SaledP2 > 0 ? (Subassembly.ProductsNumber - Subassembly.RemainP2.Count) - Account.SaledP2 : 0);
            // The sales value uses Account's sold counter, not built minus remaining. Example: 4
            // sold at a P2Price of 25 gives 100.
            this.Product2SalesValue = Tools.P2Price * Account.SaledP2;
            this.Product1Number = Product1.ProductsNumber;
            this.Product1Remaining = Product1.RemainP1.Count;
            this.Product1Sold = Account.SaledP1;
            // Unsold product 1 is clamped at 0 in the same way.
            this.Product1Unsold = (Product1.ProductsNumber - Product1.RemainP1.Count - Account.SaledP1 > 0 ? Product1.ProductsNumber - Product1.RemainP1.Count - Account.SaledP1 : 0);
            this.Product1SalesValue = Tools.P1Price * Account.SaledP1;
            // Copies what Account has paid in salary so far.
            this.Salary = Account.PaidSalary;
            // Material cost is charged on everything built, sold or not. Example: 2 P1s at
            // Material1 (10) plus 3 subassemblies at Material2 (10) give 50.
            this.MCost = Tools.Material1 * Product1.ProductsNumber + Tools.Material2 * Subassembly.ProductsNumber;
            this.MoneyRemaining = Account.Money;
            // Timestamp is the text from GetTime, separate from the integer X that the base
            // constructor stamps.
            this.Timestamp = TimeControl.Instance.GetTime();
        }
    }
    /// <summary>
    /// client instruction
    /// </summary>
    [DataContract]
    public class ClientInstruction : JSonObject
    {
        /// <summary>
        /// Both constructors pass an empty key, so an instruction carries its meaning in Type and
        /// the fields below rather than in Key.
        /// </summary>
        public ClientInstruction():base("")
        { 
        
        }
        public ClientInstruction(InstructionType type)
            : base("")
        {
            this.Type = type;
        }

        private InstructionType type;

        [DataMember]
        public InstructionType Type
        {
            get { return type; }
            set { type = value; }
        }
        private int number;

        /// <summary>
        /// Set by the caller after construction, and stays 0 if never set.
        /// </summary>
        [DataMember]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }
        private string sender;

        [DataMember]
        public string Sender
        {
            get { return sender; }
            set { sender = value; }
        }
        private string to;

        [DataMember]
        public string To
        {
            get { return to; }
            set { to = value; }
        }
        private string notice;

        [DataMember]
        public string Notice
        {
            get { return notice; }
            set { notice = value; }
        }
    }
   
}
