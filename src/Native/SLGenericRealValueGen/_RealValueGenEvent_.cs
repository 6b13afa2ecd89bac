using System;
using Ixvotix.SignalLab;

namespace Ixvotix.SignalLab.Native.SLGenericRealValueGen
{
    public class _RealValueGenEvent_ : _RealValueGenEventBase_
    {
        protected  RealValueGenEvent mCallBack;

        public _RealValueGenEvent_(Object aOwner) : base( aOwner ) { }
        
        /// <summary>
        /// P1 is not passed to the handler. P2, P3 and P4 are in/out and are overwritten with
        /// OutValue, Populated and Finished once the handler has run.
        /// </summary>
        public override void Delegate(Int32 P1, ref double  P2, ref bool P3, ref bool P4 )
        {
            var VClEvent = new Ixvotix.SignalLab.RealValueGenEventArgs(P2, P3, P4 ) ;
            mCallBack(mOwner, VClEvent );
            P2 = VClEvent.OutValue;
            P3 = VClEvent.Populated;
            P4 = VClEvent.Finished;
        }
        
        /// <summary>
        /// Replaces the stored delegate with the combined one, then registers with native code.
        /// </summary>
        public void AddReff( Int32 aHandle, String aEventName, RealValueGenEvent aDelegate )
        {
            mCallBack = aDelegate;
            base.AddReffInt( aHandle, aEventName );
        }

        public void RemoveReff( Int32 aHandle, String aEventName, RealValueGenEvent aDelegate )
        {
            mCallBack = aDelegate;
            // The native registration is cleared only when the combined delegate has become null.
            if( aDelegate == null )
                base.ClearReff( aHandle, aEventName );
        }

        public void CheckReff( Int32 aHandle, String aEventName, RealValueGenEvent aDelegate )
        {
            // Clear before AddReff, so the current handle ends up with a single registration.
            if( ( aDelegate != null ) && ( aDelegate.GetInvocationList().GetLength(0) != 0 ) )
            {
                base.ClearReff( aHandle, aEventName );
                AddReff( aHandle, aEventName, aDelegate );
            }
        }

    }
}
