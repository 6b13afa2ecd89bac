/*
 * Follows components through the native-object lifecycle: designer-style construction in a
 * Container with BeginInit/EndInit, release to storage and recreation, and disposal through the
 * container. Native state is read back through Access on the VCL handle, and pin traffic through
 * Wire.Sink.
 */
using System.ComponentModel;
using Vcl.Native;
using Xunit;

namespace Ixvotix.SignalLab.Tests
{
    public class LifecycleTests
    {
        [Fact]
        public void DesignerStart_HoldsSettingsAndHandlersUntilEndInit()
        {
            // Components built with a container get no native object until EndInit, as the zero
            // handles checked below show.
            var components = new Container();
            var range = new ChangeRange( components );
            var filter = new GenericRealValue( components );
            ( (ISupportInitialize)range ).BeginInit();
            ( (ISupportInitialize)filter ).BeginInit();
            // Settings and the handler given before EndInit must reach the native object. The
            // native Max reads 4, SynchronizeType reads 2, and the handler turns 1 into 2.
            range.Min = -1;
            range.Max = 4;
            filter.SynchronizeType = (SynchronizeType)2;
            filter.ProcessData += ( s, e ) => e.OutValue = e.InValue + 1;
            Assert.Equal( 0, range.Get_Own_Handle() );
            Assert.Equal( 0, filter.Get_Own_Handle() );

            ( (ISupportInitialize)range ).EndInit();
            ( (ISupportInitialize)filter ).EndInit();

            // After EndInit nothing remains in storage.
            Assert.False( range.Get_Has_Storage() );
            Assert.Equal( 4, Access.VCL_GetDoubleProperty( range.Get_VCL_Handle(), "Max" ) );
            Assert.Equal( -1, range.Min );
            Assert.Equal( 2, Access.VCL_GetIntegerProperty( filter.Get_VCL_Handle(), "SynchronizeType" ) );
            var source = new GenericRealValue();
            source.OutputPin.Connect( filter.InputPin );
            var received = Wire.Sink( filter.OutputPin );
            source.SetValue( 1 );
            Assert.Equal( new object[] { 2.0 }, received );
        }

        [Fact]
        public void Recreation_KeepsSettingsThroughStorage_OrResetsThem()
        {
            var source = new GenericRealValue();
            var filter = new GenericRealValue();
            var range = new ChangeRange();
            filter.SynchronizeType = (SynchronizeType)1;
            filter.ProcessData += ( s, e ) => e.OutValue = -e.InValue;
            range.Max = 3;
            source.OutputPin.Connect( filter.InputPin );
            var received = Wire.Sink( filter.OutputPin );

            // Populating storage with true releases the native object, so the filter's handle
            // reads 0.
            filter.VCL_PopulateStorage( true );
            range.VCL_PopulateStorage( true );
            Assert.Equal( 0, filter.Get_Own_Handle() );
            // Recreating with true restores the stored settings. Afterwards storage is empty, and
            // the handler still negates 2 to -2.
            filter.MakeVCLInstance( true );
            range.MakeVCLInstance( true );

            Assert.False( filter.Get_Has_Storage() );
            Assert.Equal( (SynchronizeType)1, filter.SynchronizeType );
            Assert.Equal( 3, range.Max );
            source.SetValue( 2 );
            Assert.Equal( new object[] { -2.0 }, received );

            // Recreating with false skips the stored settings, so Max reads back as 0.
            range.MakeVCLInstance( false );
            Assert.Equal( 0, range.Max );
        }

        [Fact]
        public void Dispose_ThroughContainer_ReleasesTheNativeObject()
        {
            var components = new Container();
            var filter = new GenericRealValue( components );
            ( (ISupportInitialize)filter ).EndInit();
            int calls = 0;
            filter.ProcessData += ( s, e ) => calls++;
            int handle = filter.Get_Own_Handle();
            var source = new GenericRealValue();
            source.OutputPin.Connect( filter.InputPin );
            var received = Wire.Sink( filter.OutputPin );

            // Disposing the container disposes the filter. Its native object can no longer be
            // found, its handle is 0, and later values neither reach the handler nor the output
            // pin.
            components.Dispose();
            source.SetValue( 1 );

            Assert.Null( Access.VCL_Find( handle ) );
            Assert.Equal( 0, filter.Get_Own_Handle() );
            Assert.Equal( 0, calls );
            Assert.Empty( received );
        }
    }
}
