using System;
using Ixvotix.SignalLab.Native.SLGenericRealValueGen;

namespace Ixvotix.SignalLab.Native
{
    /// <summary>
    /// Native object of GenericRealValueGen: each Pump asks the OnGenerate handlers for a value and
    /// sends it out of OutputPin while it is populated, until a handler reports Finished.
    /// </summary>
    public class TSLGenericRealValueGen : Vcl.Native.NativeObject
    {
        bool FFinished;

        public static void _LoadVCLLibrary_()
        {
            Vcl.Native.Access.VCL_RegisterClass( "TSLGenericRealValueGen", () => new TSLGenericRealValueGen() );
        }

        public static void Pump( int AHandle )
        {
            ( Vcl.Native.Access.VCL_Find( AHandle ) as TSLGenericRealValueGen )?.Pump();
        }

        void Pump()
        {
            var LDispatch = Event( "OnGenerate" ) as _RealValueGenEventBase_;
            if( FFinished || LDispatch == null )
                return;

            double LValue = 0;
            bool LPopulated = true;
            LDispatch.Delegate( Handle, ref LValue, ref LPopulated, ref FFinished );
            if( LPopulated )
                Send( "OutputPin", LValue );
        }
    }
}
