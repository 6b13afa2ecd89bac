/*
 * Bridges the native ProcessData callback to a managed ProcessRealValueNotify handler. Native code
 * calls Delegate, which wraps the values in ProcessRealValueNotifyArgs, runs the stored handler
 * with the owner as sender, and copies the handler's outputs back. AddReff, RemoveReff and
 * CheckReff keep the stored handler and the native link in step.
 */
using System;
using Ixvotix.SignalLab;

namespace Ixvotix.SignalLab.Native.SLGenericRealValue
{
    public class _ProcessRealValueNotify_ : _ProcessRealValueNotifyBase_
    {
        protected  Ixvotix.SignalLab.ProcessRealValueNotify mCallBack;

        public _ProcessRealValueNotify_(Object aOwner) : base( aOwner ) { }
        
        /// <summary>
        /// Entry point for native code. aHandle is not passed to the handler. aOutValue and
        /// aSendOutputData are in/out and are overwritten with the handler's OutValue and
        /// SendOutputData.
        /// </summary>
        public override void Delegate(Int32 aHandle, double  aInValue, ref double  aOutValue, ref bool aSendOutputData )
        {
            var VClEvent = new Ixvotix.SignalLab.ProcessRealValueNotifyArgs(aInValue, aOutValue, aSendOutputData ) ;
            // mCallBack must have been set through AddReff; if it is null, this call throws
            // NullReferenceException.
            mCallBack(mOwner, VClEvent );
            aOutValue = VClEvent.OutValue;
            aSendOutputData = VClEvent.SendOutputData;
        }
        
        public void AddReff( Int32 aHandle, String aEventName, Ixvotix.SignalLab.ProcessRealValueNotify aDelegate )
        {
            // The given delegate replaces the stored one rather than being combined with it.
            mCallBack = aDelegate;
            base.AddReffInt( aHandle, aEventName );
        }

        public void RemoveReff( Int32 aHandle, String aEventName, Ixvotix.SignalLab.ProcessRealValueNotify aDelegate )
        {
            mCallBack = aDelegate;
            // The native link is cleared only when no handler remains.
            if( aDelegate == null )
                base.ClearReff( aHandle, aEventName );
        }

        public void CheckReff( Int32 aHandle, String aEventName, Ixvotix.SignalLab.ProcessRealValueNotify aDelegate )
        {
            // Clears and re-adds the link for the given handle; nothing happens when there is no
            // handler.
            if( ( aDelegate != null ) && ( aDelegate.GetInvocationList().GetLength(0) != 0 ) )
            {
                base.ClearReff( aHandle, aEventName );
                AddReff( aHandle, aEventName, aDelegate );
            }
        }

    }
}
