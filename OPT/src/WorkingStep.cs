/*
 * Ordered stages from NotBegin through Step1 to Step3, then Assemble and End. NotBegin is the
 * default value, 0.
 */
namespace OPT

{
    enum WorkingStep

    {

        NotBegin,

        Step1,

        Step2,

        Step3,

        Assemble,

        End

    }

}
