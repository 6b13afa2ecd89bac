using System;
using Ixvotix.SignalLab.Native.SLGenericRealValue;

namespace Ixvotix.SignalLab.Native
{
    /// <summary>
    /// Native object of GenericRealValue: each value at InputPin goes through the OnProcessData
    /// handlers, if any, and out of OutputPin. Value is the last value sent.
    /// </summary>
    public class TSLGenericRealValue : Vcl.Native.NativeObject
    {
        public static void _LoadVCLLibrary_()
        {
            Vcl.Native.Access.VCL_RegisterClass( "TSLGenericRealValue", () => new TSLGenericRealValue() );
        }

        public static double GetValue( int AHandle )
        {
            return Vcl.Native.Access.VCL_GetDoubleProperty( AHandle, "Value" );
        }

        /// <summary>
        /// Does nothing while the handle is 0.
        /// </summary>
        public static void SetValue( int AHandle, double AValue )
        {
            ( Vcl.Native.Access.VCL_Find( AHandle ) as TSLGenericRealValue )?.Output( AValue );
        }

        public override void Receive( string APin, object AData )
        {
            double LValue = ToReal( AData );
            double LOutValue = LValue;
            bool LSend = true;
            var LDispatch = Event( "OnProcessData" ) as _ProcessRealValueNotifyBase_;
            if( LDispatch != null )
                LDispatch.Delegate( Handle, LValue, ref LOutValue, ref LSend );

            if( LSend )
                Output( LOutValue );
        }

        void Output( double AValue )
        {
            Set( "Value", AValue );
            Send( "OutputPin", AValue );
        }
    }
}
