/*
 * Builds five signal components in one container and sets them up between BeginInit and EndInit.
 * It links their pins into a chain and taps three outputs into a shared row of text. Each pump
 * pushes one value down the whole chain before Pump returns, so the row then holds that pump's
 * readings, which are printed and cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixvotix.SignalLab;
using OpenWire.Proxy;

// Wires a generator of 0..10 through two ChangeRanges (0..10, then 0..100) and a filter that
// rounds into a DetectLevels, made the way a form's designer code makes them.
static class Program
{
    static void Main()
    {
        var components = new Container();
        var generator = new GenericRealValueGen( components );
        var input = new ChangeRange( components );
        var percent = new ChangeRange( components );
        var filter = new GenericRealValue( components );
        var detect = new DetectLevels( components );
        var all = new ISupportInitialize[] { generator, input, percent, filter, detect };
        foreach( var component in all )
            component.BeginInit();

        input.Max = 10;
        percent.Max = 100;
        detect.Levels.Add( new LevelValue { Name = "low", Level = 25, Mode = LevelDetectMode.Below } );
        detect.Levels.Add( new LevelValue { Name = "high", Level = 75, Mode = LevelDetectMode.Above } );
        double step = 0;
        // Sends 0, 2, 4, 6, 8 and 10, and reports Finished along with 10 because step then becomes
        // 12, so the last two of the eight pumps send nothing and print no line.
        generator.Generate += ( sender, args ) => { args.OutValue = step; args.Finished = ( step += 2 ) > 10; };
        filter.ProcessData += ( sender, args ) => args.OutValue = Math.Round( args.InValue );
        generator.OutputPin.Connect( input.InputPin );
        input.OutputPin.Connect( percent.InputPin );
        percent.OutputPin.Connect( filter.InputPin );

        var row = new List<string>();
        // Tapped before detect is linked, so this reading enters the row ahead of the readings it
        // causes; for example, 4 scales to 40 and prints "percent 40, low False, high False".
        Read( filter.OutputPin, row, "percent" );
        filter.OutputPin.Connect( detect.InputPin );
        Read( detect.OutputPins[ 0 ], row, "low" );
        Read( detect.OutputPins[ 1 ], row, "high" );
        foreach( var component in all )
            component.EndInit();

        for( int i = 0; i < 8; i++ )
        {
            generator.Pump();
            if( row.Count > 0 )
                Console.WriteLine( string.Join( ", ", row ) );
            row.Clear();
        }
        components.Dispose();
    }

    static void Read( SourcePin pin, List<string> row, string label )
    {
        // The row list owns the pin and the label names it, so each label gets its own pin, and
        // that pin's data arrives only through Received.
        var sink = new SinkPin( row, label );
        sink.Received += data => row.Add( label + " " + data );
        pin.Connect( sink );
    }
}
