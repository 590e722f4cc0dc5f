/*
 * Kinds of client instruction, serialized by member name. Communicator handles Private and
 * Register itself and passes every other kind to the main form.
 */
using System.Runtime.Serialization;



namespace OPT

{
    [DataContract]

    public enum InstructionType

    {

        [EnumMember]

        Auto,

        [EnumMember]

        Manual,

        [EnumMember]

        Start,

        [EnumMember]

        Pause,

        [EnumMember]

        Stop,

        [EnumMember]

        Timer,

        [EnumMember]

        InputP1,

        [EnumMember]

        InputP2,

        [EnumMember]

        Private,

        [EnumMember]

        Register

    }

}
