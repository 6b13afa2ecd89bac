using System.Collections.Generic;
using OpenWire.Proxy;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Ixvotix.SignalLab.Tests
{
    /// <summary>What a program reads from the components' pins.</summary>
    static class Wire
    {
        public static List<object> Sink( SourcePin source, List<object> received = null )
        {
            received = received ?? new List<object>();
            var sink = new SinkPin( new object(), "Sink" );
            sink.Received += received.Add;
            source.Connect( sink );
            return received;
        }

        /// <summary>Feeds value to detect and gives what each of its output pins sends, in order.</summary>
        public static object[] Detect( DetectLevels detect, double value )
        {
            var source = new GenericRealValue();
            source.OutputPin.Connect( detect.InputPin );
            var received = new List<object>();
            for( int i = 0; i < detect.Levels.Count; i++ )
                Sink( detect.OutputPins[ i ], received );

            source.SetValue( value );
            return received.ToArray();
        }
    }
}
