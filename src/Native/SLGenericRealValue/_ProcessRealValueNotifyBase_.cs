using System;

namespace Ixvotix.SignalLab.Native.SLGenericRealValue
{
    /// <summary>
    /// Native code fires ProcessData through Delegate once this is registered with the event.
    /// </summary>
    public abstract class _ProcessRealValueNotifyBase_ : Vcl.Native.EventDispatcher
    {
        public _ProcessRealValueNotifyBase_(Object aOwner) : base( aOwner ) { }

        public abstract void Delegate(Int32 aHandle, double  aInValue, ref double  aOutValue, ref bool aSendOutputData );
    }
}
