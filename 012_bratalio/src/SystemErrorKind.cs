/*
 * default(SystemErrorKind) is Undefined, because Undefined is zero.
 */
namespace bratalio
{
    public enum SystemErrorKind
    {
                    Undefined           = 0,
                    Win32               = 1,
                    COM                 = 2
    };

}
