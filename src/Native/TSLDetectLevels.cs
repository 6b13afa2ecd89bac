using System;

namespace Ixvotix.SignalLab.Native
{
    /// <summary>
    /// Native object of DetectLevels: for each value at InputPin, output pin i tells whether the
    /// value is below (or above, as its Mode says) the Level of item i of Levels.
    /// </summary>
    public class TSLDetectLevels : Vcl.Native.NativeObject
    {
        public static void _LoadVCLLibrary_()
        {
            Vcl.Native.Access.VCL_RegisterClass( "TSLDetectLevels", () => new TSLDetectLevels() );
        }

        public override void Receive( string APin, object AData )
        {
            double LValue = ToReal( AData );
            var LLevels = Items( "Levels" );
            for( int i = 0; i < LLevels.Count; i++ )
            {
                double LLevel = LLevels[ i ].Get<double>( "Level" );
                bool LBelow = (LevelDetectMode)LLevels[ i ].Get<int>( "Mode" ) == LevelDetectMode.Below;
                Send( "OutputPins", i, LBelow ? LValue < LLevel : LValue > LLevel );
            }
        }
    }
}
