/*
 * Checks what the generator and filter components send on their output pins, as collected by
 * Wire.Sink. Each Pump of the generator raises Generate, and the handlers decide OutValue,
 * Populated and Finished. Each value reaching a filter raises ProcessData, and its handlers decide
 * OutValue and SendOutputData. A component built with a Container holds values instead of sending
 * them.
 */
using System.ComponentModel;
using Xunit;

namespace Ixvotix.SignalLab.Tests
{
    public class GenericRealValueTests
    {
        [Fact]
        public void Generator_FeedsFilter_UntilFinished()
        {
            var gen = new GenericRealValueGen();
            var filter = new GenericRealValue();
            int calls = 0;
            // The stop handler is added and then removed, so only the counting handler decides
            // Finished. If stop stayed attached, it would run after the counter and finish on the
            // first pump, leaving only 2.0.
            RealValueGenEvent stop = ( s, e ) => e.Finished = true;
            // The third call sets Finished. Pumps four and five must not reach this handler, so
            // calls stays 3.
            gen.Generate += ( s, e ) => { e.OutValue = ++calls; e.Finished = calls == 3; };
            gen.Generate += stop;
            gen.Generate -= stop;
            filter.ProcessData += ( s, e ) => e.OutValue = 2 * e.InValue;
            gen.OutputPin.Connect( filter.InputPin );
            var received = Wire.Sink( filter.OutputPin );

            for( int i = 0; i < 5; i++ )
                gen.Pump();

            // Values arrive boxed as double, so the expected items must be 2.0 and not 2: a boxed
            // int does not equal a boxed double.
            Assert.Equal( new object[] { 2.0, 4.0, 6.0 }, received );
            Assert.Equal( 3, calls );
        }

        [Fact]
        public void Generator_SendsNothing_WithoutHandlerOrWhenNotPopulated()
        {
            var gen = new GenericRealValueGen();
            var received = Wire.Sink( gen.OutputPin );
            // With no Generate handler, a pump sends nothing.
            gen.Pump();
            gen.Generate += ( s, e ) =>
            {
                // These are the defaults a generator hands each handler before any handler changes
                // them.
                Assert.Equal( 0, e.OutValue );
                Assert.True( e.Populated );
                Assert.False( e.Finished );
                e.OutValue = 7;
                // Clearing Populated keeps the 7 from being sent, so received stays empty.
                e.Populated = false;
            };
            gen.Pump();

            Assert.Empty( received );
        }

        [Fact]
        public void Filter_SendsOutValue_AsHandlersDecide()
        {
            var source = new GenericRealValue();
            var filter = new GenericRealValue();
            source.OutputPin.Connect( filter.InputPin );
            var received = Wire.Sink( filter.OutputPin );
            ProcessRealValueNotify block = ( s, e ) =>
            {
                // Before any handler changes it, OutValue starts equal to InValue and sending is
                // on.
                Assert.Equal( e.InValue, e.OutValue );
                Assert.True( e.SendOutputData );
                e.SendOutputData = e.InValue > 2;
            };
            ProcessRealValueNotify add10 = ( s, e ) => e.OutValue += 10;

            // With no handler, 1 passes unchanged. After block is added, 2 is dropped and 3 is
            // sent. With add10 also attached, 4 becomes 14. Once block is removed, 1 becomes 11.
            // With neither handler, 5 passes unchanged.
            source.SetValue( 1 );
            filter.ProcessData += block;
            source.SetValue( 2 );
            source.SetValue( 3 );
            filter.ProcessData += add10;
            source.SetValue( 4 );
            filter.ProcessData -= block;
            source.SetValue( 1 );
            filter.ProcessData -= add10;
            source.SetValue( 5 );

            Assert.Equal( new object[] { 1.0, 3.0, 14.0, 11.0, 5.0 }, received );
        }

        [Fact]
        public void ValueAndSetValue_SendOut_OrAreHeldWithoutNativeObject()
        {
            var value = new GenericRealValue();
            var received = Wire.Sink( value.OutputPin );
            value.Value = 1.5;
            value.SetValue( 2.5 );
            // Setting SynchronizeType sends nothing, so only the two values appear.
            value.SynchronizeType = (SynchronizeType)1;

            Assert.Equal( new object[] { 1.5, 2.5 }, received );
            Assert.Equal( 2.5, value.Value );
            Assert.Equal( (SynchronizeType)1, value.SynchronizeType );

            // Built with a Container and never given EndInit, the component keeps 3 from the Value
            // setter. SetValue(4) neither changes Value nor sends.
            var held = new GenericRealValue( new Container() );
            var heldReceived = Wire.Sink( held.OutputPin );
            held.Value = 3;
            held.SetValue( 4 );

            Assert.Equal( 3, held.Value );
            Assert.Empty( heldReceived );
        }
    }
}
