/*
 * Declares two interfaces with the same members. The self-referencing constraint on TSelf makes
 * ValidDisposableN and VerifyNotDisposed return the implementing type, so calls can chain without
 * casts.
 */
namespace bratalio
{
    public
    interface IDisposableSync<TSelf> : IDisposable
        where TSelf: IDisposableSync<TSelf>
    {
        [volatile_access]
        bool
        IsValidDisposable
        {
            get;
        }

        [volatile_access]
        [returns_self]
        TSelf
        ValidDisposableN
        {
            get;
        }

        [volatile_access]
        [returns_self]
        TSelf VerifyNotDisposed();
    }

    /// <summary>
    /// Its members have the same signatures as IDisposableSync's, so one public implementation in a
    /// class satisfies both interfaces.
    /// </summary>
    public
    interface IDisposable<TSelf> : IDisposable
        where TSelf: IDisposable<TSelf>
    {
        [volatile_access]
        bool
        IsValidDisposable
        {
            get;
        }

        [volatile_access]
        [returns_self]
        TSelf
        ValidDisposableN
        {
            get;
        }

        [volatile_access]
        [returns_self]
        TSelf VerifyNotDisposed();
    }
}
