using System;

namespace Ixvotix.SignalLab.Native.SLGenericRealValueGen
{
    /// <summary>
    /// Native code fires Generate through Delegate once this is registered with the event.
    /// </summary>
    public abstract class _RealValueGenEventBase_ : Vcl.Native.EventDispatcher
    {
        public _RealValueGenEventBase_(Object aOwner) : base( aOwner ) { }

        public abstract void Delegate(Int32 P1, ref double  P2, ref bool P3, ref bool P4 );
    }
}
