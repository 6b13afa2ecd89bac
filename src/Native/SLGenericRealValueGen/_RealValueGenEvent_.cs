/*
 * Bridges a native value-generation callback to a managed RealValueGenEvent handler. Delegate
 * wraps the current output value and the Populated and Finished flags in RealValueGenEventArgs,
 * runs the stored handler with the owner as sender, and writes all three back. AddReff, RemoveReff
 * and CheckReff keep the stored handler and the native link in step.
 */
using System;
using Ixvotix.SignalLab;

namespace Ixvotix.SignalLab.Native.SLGenericRealValueGen
{
    public class _RealValueGenEvent_ : _RealValueGenEventBase_
    {
        protected  RealValueGenEvent mCallBack;

        public _RealValueGenEvent_(Object aOwner) : base( aOwner ) { }
        
        /// <summary>
        /// aHandle is not passed to the handler. aOutValue, aPopulated and aFinished are in/out
        /// and are overwritten with the handler's values once it has run.
        /// </summary>
        public override void Delegate(Int32 aHandle, ref double  aOutValue, ref bool aPopulated, ref bool aFinished )
        {
            var VClEvent = new Ixvotix.SignalLab.RealValueGenEventArgs(aOutValue, aPopulated, aFinished ) ;
            // Requires a handler set through AddReff; a null mCallBack throws here.
            mCallBack(mOwner, VClEvent );
            aOutValue = VClEvent.OutValue;
            aPopulated = VClEvent.Populated;
            aFinished = VClEvent.Finished;
        }
        
        public void AddReff( Int32 aHandle, String aEventName, RealValueGenEvent aDelegate )
        {
            mCallBack = aDelegate;
            base.AddReffInt( aHandle, aEventName );
        }

        public void RemoveReff( Int32 aHandle, String aEventName, RealValueGenEvent aDelegate )
        {
            mCallBack = aDelegate;
            // The native link is cleared only once the remaining handler list is null.
            if( aDelegate == null )
                base.ClearReff( aHandle, aEventName );
        }

        public void CheckReff( Int32 aHandle, String aEventName, RealValueGenEvent aDelegate )
        {
            if( ( aDelegate != null ) && ( aDelegate.GetInvocationList().GetLength(0) != 0 ) )
            {
                base.ClearReff( aHandle, aEventName );
                AddReff( aHandle, aEventName, aDelegate );
            }
        }

    }
}
