/*
 * Declares callback shapes for fatal-error handling. The ref terminationCode parameter lets an
 * emergency callback set, change or clear the code that its caller then reads.
 */
namespace bratalio
{
    public delegate
    int? FatalRoutine(
        FatalAttributes attr, FatalErrorArgs? parameters
    );

    public delegate
    void FatalRoutine_0(
        FatalAttributes attr, FatalErrorArgs? parameters
    );

    public delegate
    void EmergencyCallback(
        FatalAttributes attr, string reportText, string reportTextWithStack, ref int? terminationCode
    );

    public delegate
    void EmergencyCallback_0(
        FatalAttributes attr, string reportText, string reportTextWithStack
    );
}
