using System;
using OpenWire.Proxy;

namespace Ixvotix.SignalLab.Native
{
    /// <summary>
    /// Native object of ChangeRange: maps each value at InputPin linearly from its range onto
    /// [Min, Max] and sends it out of OutputPin with that range. A plain real lies in [Min, Max].
    /// </summary>
    public class TSLChangeRange : Vcl.Native.NativeObject
    {
        public static void _LoadVCLLibrary_()
        {
            Vcl.Native.Access.VCL_RegisterClass( "TSLChangeRange", () => new TSLChangeRange() );
        }

        public override void Receive( string APin, object AData )
        {
            double LMin = Get<double>( "Min" );
            double LMax = Get<double>( "Max" );
            double LValue = ToReal( AData );
            if( AData is RangedReal )
            {
                var LIn = (RangedReal)AData;
                LValue = LMin + ( LValue - LIn.Min ) * ( LMax - LMin ) / ( LIn.Max - LIn.Min );
            }
            Send( "OutputPin", new RangedReal( LValue, LMin, LMax ) );
        }
    }
}
