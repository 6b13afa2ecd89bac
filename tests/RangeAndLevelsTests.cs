/*
 * Tests ChangeRange, which maps a value onto its output range, and DetectLevels, which gives each
 * level one output pin that reports a comparison. The level tests cover edits through the Levels
 * collection, copying through the Levels setter, levels added before EndInit, and the designer
 * collection editor. Wire.Detect returns the outputs in level order.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using OpenWire.Proxy;
using Xunit;

namespace Ixvotix.SignalLab.Tests
{
    public class RangeAndLevelsTests
    {
        [Fact]
        public void ChangeRange_MapsOntoItsRange()
        {
            var source = new GenericRealValue();
            // The results fit a linear map. 5 is halfway in 0..10, and halfway in 0..1 is 0.5.
            // Later, 15 is halfway in 10..20, and halfway in -1..3 is 1.
            var first = new ChangeRange { Min = 0, Max = 10 };
            var second = new ChangeRange { Min = 0, Max = 1 };
            source.OutputPin.Connect( first.InputPin );
            first.OutputPin.Connect( second.InputPin );
            var received = Wire.Sink( second.OutputPin );

            source.SetValue( 5 );
            // Changing Min and Max sends nothing, so only the two values from SetValue arrive.
            first.Min = 10;
            first.Max = 20;
            second.Min = -1;
            second.Max = 3;
            source.SetValue( 15 );

            // Assert.Equal compares the received items with newly built RangedReal values, so it
            // relies on RangedReal equality.
            Assert.Equal( new object[] { new RangedReal( 0.5, 0, 1 ), new RangedReal( 1, -1, 3 ) }, received );
        }

        [Fact]
        public void DetectLevels_ComparesWithEachLevel_AsItsModeSays()
        {
            var detect = new DetectLevels();
            // The default mode fires below the level: 1 gives true and 3 gives false. The Above
            // level fires for 6.
            detect.Levels.Add( new LevelValue { Level = 2 } );
            detect.Levels.Add( new LevelValue { Level = 5, Mode = LevelDetectMode.Above } );

            Assert.Equal( new object[] { true, false }, Wire.Detect( detect, 1 ) );
            Assert.Equal( new object[] { false, false }, Wire.Detect( detect, 3 ) );
            Assert.Equal( new object[] { false, true }, Wire.Detect( detect, 6 ) );
            // A value equal to a level fires neither mode, so both comparisons are strict.
            Assert.Equal( new object[] { false, false }, Wire.Detect( detect, 2 ) );
            Assert.Equal( new object[] { false, false }, Wire.Detect( detect, 5 ) );
        }

        [Fact]
        public void Levels_ChangesReachThePins_AndTheSetterCopies()
        {
            var detect = new DetectLevels();
            var a = detect.Levels.Add();
            a.Level = 1;
            var b = new LevelValue { Name = "b", Level = 2, Mode = LevelDetectMode.Above };
            var c = new LevelValue { Level = 3 };
            // After AddRange the list is [a, b, c]. The insert makes it [10, a, b, c], and
            // removing a makes it [10, b, c]. A removed item keeps its Level.
            detect.Levels.AddRange( new[] { b, c } );
            detect.Levels.Insert( 0, new LevelValue { Level = 10 } );
            detect.Levels.Remove( a );
            Assert.Equal( 1, detect.Levels.IndexOf( b ) );
            Assert.Same( c, detect.Levels[ 2 ] );
            Assert.Equal( 1, a.Level );

            // Removal by index gives [b, c]. Replacing index 1 gives [b, 5], and Add(1) gives [b,
            // 5, 1]. For 3 the results are: 3 > 2 true, 3 < 5 true, 3 < 1 false.
            detect.Levels.Remove( 0 );
            detect.Levels[ 1 ] = new LevelValue { Level = 5 };
            detect.Levels.Add( 1 );
            Assert.Equal( new object[] { true, true, false }, Wire.Detect( detect, 3 ) );

            var copy = new DetectLevels();
            // The setter copies items into new instances that keep Name, Level and Mode, so the
            // copy detects the same way.
            copy.Levels = detect.Levels;
            Assert.NotSame( b, copy.Levels[ 0 ] );
            Assert.Equal( "b", copy.Levels[ 0 ].Name );
            Assert.Equal( new object[] { true, true, false }, Wire.Detect( copy, 3 ) );
        }

        [Fact]
        public void Levels_AddedBeforeEndInit_AreAppliedAtEndInit()
        {
            var detect = new DetectLevels( new Container() );
            // Levels added before EndInit keep their Mode. After EndInit, 3 > 2 is true and 3 < 1
            // is false.
            detect.Levels.Add( new LevelValue { Level = 2, Mode = LevelDetectMode.Above } );
            detect.Levels.Add( 1 );
            ( (ISupportInitialize)detect ).EndInit();

            Assert.Equal( LevelDetectMode.Above, detect.Levels[ 0 ].Mode );
            Assert.Equal( new object[] { true, false }, Wire.Detect( detect, 3 ) );
        }

        [Fact]
        public void CollectionEditor_SetsLevelsThroughTheList()
        {
            var detect = new DetectLevels();
            detect.Levels.Add( new LevelValue { Level = 1, Mode = LevelDetectMode.Above } );
            var b = new LevelValue { Level = 5 };
            detect.Levels.Add( b );
            var editor = (CollectionEditor)TypeDescriptor.GetEditor( detect.Levels, typeof( UITypeEditor ) );
            // SetItems is the protected CollectionEditor method that writes edited items back. It
            // is reached through reflection to act as the designer does.
            var setItems = typeof( CollectionEditor ).GetMethod( "SetItems", BindingFlags.NonPublic | BindingFlags.Instance );

            // The list becomes [b, 9 Above], and the old Level 1 Above is dropped. For 3, 3 < 5 is
            // true and 3 > 9 is false.
            setItems.Invoke( editor, new object[] { detect.Levels, new object[] { b, new LevelValue { Level = 9, Mode = LevelDetectMode.Above } } } );

            Assert.Equal( new object[] { true, false }, Wire.Detect( detect, 3 ) );
        }
    }
}
