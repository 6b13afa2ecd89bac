using System;

namespace Ixvotix.SignalLab.Native.SLGenericRealValueGen
{
    /// <summary>
    /// Native code fires Generate through Delegate once this is registered with the event.
    /// </summary>
    public abstract class _RealValueGenEventBase_ : Vcl.Native.EventDispatcher
    {
        public _RealValueGenEventBase_(Object aOwner) : base( aOwner ) { }

        public abstract void Delegate(Int32 aHandle, ref double  aOutValue, ref bool aPopulated, ref bool aFinished );
    }
}
